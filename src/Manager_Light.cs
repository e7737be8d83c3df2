/*
 * Drives a day/night look from the local clock hour through the global, stone-layer and fish-layer
 * 2D lights, the grass tint and two background objects. Start snaps the scene straight to the day
 * or night state for the current hour. FixedUpdate then fades all of them over 60 seconds whenever
 * the hour's day/night state and the stone light's intensity disagree, sharing one currentTime
 * timer between both directions. The day and night backgrounds swap only when a fade completes.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering.Universal;

public class Manager_Light : MonoBehaviour
{
    /// <summary>
    /// Fade length in seconds; currentTime / lightChangePeriod is the Lerp parameter, which reaches
    /// 1 after this long.
    /// </summary>
    private float lightChangePeriod = 60;
    /// <summary>
    /// Grey level for the night grass tint, applied to all three RGB channels.
    /// </summary>
    private float nightLightRGB = 0.667f;
    private float dayLightRGB = 1;
    public Light2D lightGlobal;
    public Light2D StoneLayerLight;
    public Light2D FishLayerLight;
    public GameObject grassBackground;
    private SpriteRenderer grassSprite;
    /// <summary>
    /// Seconds into the current fade; it is reset only when a fade reaches its end state.
    /// </summary>
    private float currentTime;
    public GameObject dayBackground;
    public GameObject nightBackground;
    
    private DateTime timeNow;
    private int hour;
    

    void Start()
    {
        timeNow = DateTime.Now;
        hour = timeNow.Hour;
        
        grassSprite = grassBackground.GetComponent<SpriteRenderer>();
        // Every hour is either day or night, so one of the two branches sets the scene.
        if (TimerHelper.IsDayTime(hour))
        {
            lightGlobal.intensity = 0.7f;
            StoneLayerLight.intensity = 0f;
            FishLayerLight.intensity = 0f;
            
            grassSprite.color = new Color(dayLightRGB, dayLightRGB, dayLightRGB, 1);
            dayBackground.SetActive(true);
            nightBackground.SetActive(false);
        }
        
        if (TimerHelper.IsNightTime(hour))
        {
            lightGlobal.intensity = 0.1f; 
            StoneLayerLight.intensity = 0.8f;
            FishLayerLight.intensity = 0.3f;
                
            grassSprite.color = new Color(nightLightRGB, nightLightRGB, nightLightRGB, 1);
            nightBackground.SetActive(true);
            dayBackground.SetActive(false);
        }
    }
    
    void FixedUpdate()
    {
        timeNow = DateTime.Now;
        hour = timeNow.Hour;

        // The intensity check stops the fade once the stone light sits at its night value.
        // Mathf.Lerp clamps t to 1, so after 60 s the stone light lands exactly on 0.8.
        if (TimerHelper.IsNightTime(hour) && StoneLayerLight.intensity != 0.8f)
        {
            currentTime += Time.deltaTime;
            // Example: 30 s in, t = 0.5 gives stone 0.4, fish 0.15, global 0.4 and a grass grey of
            // about 0.83.
            float currentStoneIntensity = Mathf.Lerp(0f, 0.8f, currentTime / lightChangePeriod);
            float currentFishIntensity = Mathf.Lerp(0f, 0.3f, currentTime / lightChangePeriod);
            
            StoneLayerLight.intensity = currentStoneIntensity;
            FishLayerLight.intensity = currentFishIntensity;
            
            lightGlobal.intensity = Mathf.Lerp(0.7f, 0.1f, currentTime / lightChangePeriod);
            
            float currentBackgroundRGB = Mathf.Lerp(dayLightRGB, nightLightRGB, currentTime / lightChangePeriod);
            grassSprite.color = new Color(currentBackgroundRGB, currentBackgroundRGB, currentBackgroundRGB, 1); 

            // This holds once t reaches 1, and that resets the timer for the next fade. Lerp can land
            // the global light a float step off 0.1, so that one is compared approximately.
            if (NightLightChangeFinish(currentBackgroundRGB)) 
            {
                currentTime = 0;
                
                // The backgrounds switch only here, at the end of the fade, so the previous
                // background stays shown while the fade runs.
                dayBackground.SetActive(false);
                nightBackground.SetActive(true);
            }
        }

        // Mirror of the night fade: it runs while the hour counts as day and the stone light has
        // not yet reached 0, driving each value back from its night level to its day level.
        if (TimerHelper.IsDayTime(hour) && StoneLayerLight.intensity != 0f)
        {
            currentTime += Time.deltaTime;
            float currentStoneIntensity = Mathf.Lerp(0.8f, 0f, currentTime / lightChangePeriod);
            float currentFishIntensity = Mathf.Lerp(0.3f, 0f, currentTime / lightChangePeriod);
            
            StoneLayerLight.intensity = currentStoneIntensity;
            FishLayerLight.intensity = currentFishIntensity;
            
            lightGlobal.intensity = Mathf.Lerp(0.1f, 0.7f, currentTime / lightChangePeriod);
            
            float currentBackgroundRGB = Mathf.Lerp(nightLightRGB, dayLightRGB, currentTime / lightChangePeriod);
            grassSprite.color = new Color(currentBackgroundRGB, currentBackgroundRGB, currentBackgroundRGB, 1);

            if (DayLightChangeFinish(currentBackgroundRGB) )
            {
                currentTime = 0;
                
                dayBackground.SetActive(true);
                nightBackground.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Checks that every faded value has reached its night target; currentRGBValue is the grass
    /// grey from the same step.
    /// </summary>
    private bool NightLightChangeFinish(float currentRGBValue)
    {
        return Mathf.Approximately(lightGlobal.intensity, 0.1f) && StoneLayerLight.intensity == 0.8f 
                                             && FishLayerLight.intensity == 0.3f 
                                             && currentRGBValue == nightLightRGB;
    }

    /// <summary>
    /// Day counterpart, comparing each value exactly with its day target.
    /// </summary>
    private bool DayLightChangeFinish(float currentRGBValue)
    {
        return lightGlobal.intensity == 0.7f && StoneLayerLight.intensity == 0f 
                                             && FishLayerLight.intensity == 0f 
                                             && currentRGBValue == dayLightRGB;
    }
}
