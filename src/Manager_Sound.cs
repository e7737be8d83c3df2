/*
 * Keeps the mute state, pausing all audio through AudioListener.pause and showing the matching
 * speaker icon. The state is loaded at Start, defaulting to muted when nothing is saved, and
 * UpdateButtonIcon saves it on every change, including at startup.
 */
using UnityEngine;
using UnityEngine.UI;

public class Manager_Sound : MonoBehaviour
{
    [SerializeField] private Image SoundOnIcon;
    [SerializeField] private Image SoundOffIcon;

    public bool isMuted;

    void Start()
    {
        SoundManagerData data = SaveSystem.LoadSoundManager();
        
        if (data != null)
        {
            isMuted = data.isMuted;
        }
        else
        {
            isMuted = true;
        }
        
        UpdateButtonIcon();
        AudioListener.pause = isMuted;
    }

    public void UpdateButtonIcon()
    {
        if (!isMuted)
        {
            SoundOnIcon.enabled = true;
            SoundOffIcon.enabled = false;
        }
        else
        {
            SoundOnIcon.enabled = false;
            SoundOffIcon.enabled = true;
        }
        
        SaveSystem.SaveSoundManager(this);
    }

    /// <summary>
    /// Toggles the flag and the global audio pause together so they never disagree, then refreshes
    /// the icon, which also saves.
    /// </summary>
    public void OnButtonPress()
    {
        if (!isMuted)
        {
            isMuted = true;
            AudioListener.pause = true;
        }
        else
        {
            isMuted = false;
            AudioListener.pause = false;
        }
        
        UpdateButtonIcon();
    }
    
    void OnApplicationQuit()
    {
        SaveSystem.SaveSoundManager(this);
    }
}
