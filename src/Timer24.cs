/*
 * Drives a 24-hour digital clock face. Each frame it splits the local hour and minute into
 * single-digit text fields, shows padded seconds and an MM-dd date with a weekday label, and syncs
 * the icons and visible objects to the shared Manager_Clock flags. Awake flags iPhone or iPad, and
 * Start finds the clock manager and applies a one-time scale and position layout for the device.
 * There is no AM/PM, so on iPhone the date setting switches between two seconds objects instead. A
 * glow keyword on the digits follows TimerHelper's night and day hours.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Timer24 : MonoBehaviour
{
    [SerializeField]
    private Image SecondOnIcon;
    [SerializeField]
    private Image SecondOffIcon;
    [SerializeField]
    private Image DateOnIcon;
    [SerializeField]
    private Image DateOffIcon;

    [SerializeField]
    private TextMeshPro firstMinute;
    [SerializeField]
    private TextMeshPro secondMinute;
    [SerializeField]
    private TextMeshPro seperator;
    [SerializeField]
    private TextMeshPro firstHour;
    [SerializeField]
    private TextMeshPro secondHour;
    [SerializeField]
    private TextMeshPro secondText;
    [SerializeField]
    private TextMeshPro secondTextWithDate;
    [SerializeField]
    private TextMeshPro dateText;
    [SerializeField]
    private TextMeshPro weekdayText;
    [SerializeField]
    private TextMeshPro padDateText;
    [SerializeField]
    private TextMeshPro padWeekdayText;
    public GameObject Second;
    public GameObject SecondWithDate;
    public GameObject padAndPcDate;
    private DateTime currentTime;
    [NonSerialized]
    private bool isIphone = false;
    private bool isIpad = false;
    private Manager_Clock clockManager;

    void Awake()
    {
        if (SystemInfo.deviceModel.Contains("iPhone") || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            isIphone = true;
        }
        if (SystemInfo.deviceModel.Contains("iPad"))
        {
            isIpad = true;
        }
    }

    void Start()
    {
        currentTime = DateTime.Now;

        // Find matches by object name; if no Manager_Clock object exists, GetComponent throws a
        // NullReferenceException and Update never gets its flags.
        GameObject managerClock = GameObject.Find("Manager_Clock");
        clockManager = managerClock.GetComponent<Manager_Clock>();
        
        // The iPhone branch wins when both device flags are set.
        if (isIphone)
        {
            iphoneAdaptation();
        }
        else if (isIpad)
        {
            ipadAdaptation();
        }
        else
        {
            pcAdaptation();
        }
    }

    /// <summary>
    /// Scales by 0.45 and pulls the digits left to x -6.5 (hour), -5.5 (separator) and -4.5
    /// (minute) at y 3.5. Calling it again would compound the scale.
    /// </summary>
    private void iphoneAdaptation()
    {
        float scale = 0.45f;
        float offsetX = 4.5f;
        float offsetY = 3.5f;
        Vector3 scaleVec = transform.localScale;
        scaleVec.x = scaleVec.x * scale;
        scaleVec.y = scaleVec.y * scale;
        scaleVec.z = scaleVec.z * scale;
        this.transform.localScale = scaleVec;
        Transform hourRec = transform.Find("Hour");
        Transform minRec = transform.Find("Minute");
        Transform seperatorRec = transform.Find("Separator");
        hourRec.position = new Vector3((-1) * offsetX - 2f, offsetY, hourRec.position.z);
        minRec.position = new Vector3((-1) * offsetX, offsetY, minRec.position.z);
        seperatorRec.position = new Vector3((-1) * offsetX - 1f, offsetY, seperatorRec.position.z);
    }

    /// <summary>
    /// Scales by 1.1 and spreads hour and minute to x -2.5 and 2.5 around a separator at -0.25, all
    /// at y 4.9.
    /// </summary>
    private void ipadAdaptation()
    {
        float scale = 1.1f;
        float offsetX = 2.5f;
        float offsetY = 4.9f;
        Vector3 scaleVec = transform.localScale;
        scaleVec.x = scaleVec.x * scale;
        scaleVec.y = scaleVec.y * scale;
        scaleVec.z = scaleVec.z * scale;
        this.transform.localScale = scaleVec;
        Transform hourRec = transform.Find("Hour");
        Transform minRec = transform.Find("Minute");
        Transform seperatorRec = transform.Find("Separator");
        hourRec.position = new Vector3((-1) * offsetX, offsetY, hourRec.position.z);
        minRec.position = new Vector3(offsetX, offsetY, minRec.position.z);
        seperatorRec.position = new Vector3(-0.25f, offsetY, seperatorRec.position.z);
    }

    /// <summary>
    /// Same as the iPad layout, but with 0.8 scale and y 4.
    /// </summary>
    private void pcAdaptation()
    {
        float scale = 0.8f;
        float offsetX = 2.5f;
        float offsetY = 4f;
        Vector3 scaleVec = transform.localScale;
        scaleVec.x = scaleVec.x * scale;
        scaleVec.y = scaleVec.y * scale;
        scaleVec.z = scaleVec.z * scale;
        this.transform.localScale = scaleVec;
        Transform hourRec = transform.Find("Hour");
        Transform minRec = transform.Find("Minute");
        Transform seperatorRec = transform.Find("Separator");
        hourRec.position = new Vector3((-1) * offsetX, offsetY, hourRec.position.z);
        minRec.position = new Vector3(offsetX, offsetY, minRec.position.z);
        seperatorRec.position = new Vector3(-0.25f, offsetY, seperatorRec.position.z);
    }

    void Update()
    {
        currentTime = DateTime.Now;
        // Used directly as 0–23, with no 12-hour conversion.
        int hour = currentTime.Hour;
        int minute = currentTime.Minute;
        int secondInt = currentTime.Second;
        String date = currentTime.ToString("MM-dd");
        int weekday = (int)currentTime.DayOfWeek;

        String hourString = hour.ToString();
        String minuteString = minute.ToString();
        String secondString = "";
        // Two-digit seconds, so 3 becomes "03".
        if (secondInt < 10)
        {
            secondString = "0" + secondInt.ToString();
        }
        else
        {
            secondString = secondInt.ToString();
        }
        HandleHour(hour, hourString);
        HandleMinute(minute, minuteString);
        HandleSecond(secondString);
        HandleDate(date, weekday);
        UpdateDateButton();
        UpdateSecondButton();

        // Glow is toggled only when the current state disagrees with the time of day, so keywords
        // don't change on every frame.
        if (!IsLightUp() && TimerHelper.IsNightTime(hour))
        {
            LightUpTheTimer();
        }
        if (IsLightUp() && TimerHelper.IsDayTime(hour))
        {
            DarkenTheTimer();
        }
    }

    /// <summary>
    /// Exactly one of the two seconds icons is enabled, chosen by the shared flag.
    /// </summary>
    private void UpdateSecondButton()
    {
        if (clockManager.isShowSecond)
        {
            SecondOnIcon.enabled = true;
            SecondOffIcon.enabled = false;

        }
        else
        {
            SecondOnIcon.enabled = false;
            SecondOffIcon.enabled = true;
        }
    }

    private void UpdateDateButton()
    {
        if (clockManager.isShowDate)
        {
            DateOnIcon.enabled = true;
            DateOffIcon.enabled = false;
        }
        else
        {
            DateOnIcon.enabled = false;
            DateOffIcon.enabled = true;
        }
    }

    /// <summary>
    /// Splits the hour with a leading zero: 0 gives "0","0", 7 gives "0","7" and 15 gives "1","5".
    /// DateTime hours never exceed two digits, so index 1 always exists in the else branch.
    /// </summary>
    private void HandleHour(int hour, String hourString)
    {
        if ((hour / 10) == 0)
        {
            firstHour.text = "0";
            secondHour.text = hourString[0] + "";
        }
        else
        {
            firstHour.text = hourString[0] + "";
            secondHour.text = hourString[1] + "";
        }
    }

    private void HandleMinute(int minute, String minuteString)
    {
        // Minutes are split the same way: 9 gives "0","9" and 30 gives "3","0".
        if ((minute / 10) == 0)
        {
            firstMinute.text = "0";
            secondMinute.text = minuteString[0] + "";
        }
        else
        {
            firstMinute.text = minuteString[0] + "";
            secondMinute.text = minuteString[1] + "";
        }
    }

    private void HandleSecond(String secondString)
    {
        // The flag is read every frame, so turning seconds off blanks both fields at once.
        if (clockManager.isShowSecond)
        {
            secondText.text = secondString;
            secondTextWithDate.text = secondString;
        }
        else
        {
            secondText.text = "";
            secondTextWithDate.text = "";
        }
    }

    private void HandleDate(String dateString, int weekday)
    {
        String week = "";
        // The cases follow System.DayOfWeek, where Sunday is 0.
        switch (weekday)
        {
            case 0:
                week = "SUN";
                break;
            case 1:
                week = "MON";
                break;
            case 2:
                week = "TUE";
                break;
            case 3:
                week = "WED";
                break;
            case 4:
                week = "THU";
                break;
            case 5:
                week = "FRI";
                break;
            case 6:
                week = "SAT";
                break;
            default:
                week = "WORKDAY";
                break;
        }
        dateText.text = dateString;
        weekdayText.text = week;
        padDateText.text = dateString;
        padWeekdayText.text = week;
        bool isShowDate = clockManager.isShowDate;
        // On iPhone, showing the date swaps the plain seconds object for the one laid out with the
        // date.
        SecondWithDate.SetActive(isShowDate && isIphone);
        // Evaluates as (!isShowDate && isIphone) || !isIphone: always active off iPhone, and on
        // iPhone only while the date is hidden.
        Second.SetActive(!isShowDate && isIphone || !isIphone);
        // Off iPhone the date appears in its own object, switched directly by the flag.
        padAndPcDate.SetActive(isShowDate && !isIphone);
    }

    /// <summary>
    /// Reads the glow state from firstHour alone; this holds because the two methods below set the
    /// same keyword on all five digit fields.
    /// </summary>
    private bool IsLightUp()
    {
        return firstHour.fontMaterial.IsKeywordEnabled("GLOW_ON");
    }

    /// <summary>
    /// Applies to the four digits and the separator only; the seconds and date text keep their
    /// material.
    /// </summary>
    private void LightUpTheTimer()
    {
        firstHour.fontMaterial.EnableKeyword("GLOW_ON");
        secondHour.fontMaterial.EnableKeyword("GLOW_ON");
        firstMinute.fontMaterial.EnableKeyword("GLOW_ON");
        secondMinute.fontMaterial.EnableKeyword("GLOW_ON");
        seperator.fontMaterial.EnableKeyword("GLOW_ON");
    }

    private void DarkenTheTimer()
    {
        firstHour.fontMaterial.DisableKeyword("GLOW_ON");
        secondHour.fontMaterial.DisableKeyword("GLOW_ON");
        firstMinute.fontMaterial.DisableKeyword("GLOW_ON");
        secondMinute.fontMaterial.DisableKeyword("GLOW_ON");
        seperator.fontMaterial.DisableKeyword("GLOW_ON");
    }
}
