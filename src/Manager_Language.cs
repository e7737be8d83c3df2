/*
 * Sets every settings-screen label to Chinese or English and keeps the language choice in the
 * static isChinese, which other code reads through CurrentLanguageIsChinese. At Start the saved
 * choice wins, and with no save the system language decides. Each of the two label methods sets
 * the flag, then UpdateButtonIcon shows the matching on and off icons and saves. So every language
 * switch, including the one at startup, writes the choice to disk. Saving goes through
 * isChineseToSave because the serialized data reads that instance field, not the static one.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Manager_Language : MonoBehaviour
{
    [SerializeField]private Image CnOnIcon;
    [SerializeField]private Image CnOffIcon;
    [SerializeField]private Image EnOnIcon;
    [SerializeField]private Image EnOffIcon;
    /// <summary>
    /// Static, so every instance and any caller of CurrentLanguageIsChinese share one value; Start
    /// and the two label methods are what set it.
    /// </summary>
    public static bool isChinese;
    /// <summary>
    /// Copied from isChinese just before each save, since LanguageManagerData reads this field.
    /// </summary>
    public bool isChineseToSave;
    private bool isEnglish;
    public GameObject SettingText;
    public GameObject DialogueExplainationText;
    public GameObject TimeText;
    public GameObject DisplayText;
    public GameObject LanguageText;
    public GameObject SecondText;
    public GameObject SmallText;
    public GameObject MediumText;
    public GameObject LargeText;
    public GameObject HourText;
    public GameObject FishText;
    public GameObject QuitText;
    public GameObject CloseText;
    public GameObject ShowText;
    public GameObject DateText;
    public GameObject ClockText;

    /// <summary>
    /// True for the generic, Simplified and Traditional Chinese system languages; any other system
    /// language counts as English.
    /// </summary>
    private bool SystemLanguageIsCN()
    {
        return Application.systemLanguage == SystemLanguage.Chinese ||
               Application.systemLanguage == SystemLanguage.ChineseSimplified ||
               Application.systemLanguage == SystemLanguage.ChineseTraditional;
    }
    void Start()
    {
        // A null result means no saved choice, so the system language is used instead.
        LanguageManagerData data = SaveSystem.LoadLanguageManager();

        if (data != null)
        {
            isChinese = data.isChinese;
        }
        else if (SystemLanguageIsCN())
        {
            isChinese = true;
        }
        else
        {
            isChinese = false;
        }
        
        
        // Either call sets isChinese again and saves through UpdateButtonIcon, so a first run
        // stores the detected language right away.
        if (isChinese) 
        {
            SetAllWordsToChinese();
        }
        else
        {
            SetAllWordsToEnglish();
        }
    }

    /// <summary>
    /// Exactly one icon of each language's pair is enabled: with isChinese true, the CN on and EN
    /// off icons show. Saving here makes every label switch persistent.
    /// </summary>
    public void UpdateButtonIcon()
    {
        if (!isChinese)
        {
            EnOnIcon.enabled = true;
            EnOffIcon.enabled = false;
            CnOnIcon.enabled = false;
            CnOffIcon.enabled = true;
        }
        else
        {
            EnOnIcon.enabled = false;
            EnOffIcon.enabled = true;
            CnOnIcon.enabled = true;
            CnOffIcon.enabled = false;
        }

        Save();
    }

    public void SetAllWordsToChinese()
    {
        SettingText.GetComponent<TMP_Text>().text = "设置";
        DialogueExplainationText.GetComponent<TMP_Text>().text = "* 鱼缸偶尔显示摸鱼语录, [点击屏幕] 返回时钟";
        TimeText.GetComponent<TMP_Text>().text = "时间";
        DisplayText.GetComponent<TMP_Text>().text = "窗口";
        LanguageText.GetComponent<TMP_Text>().text = "语言";
        SecondText.GetComponent<TMP_Text>().text = "秒";
        SmallText.GetComponent<TMP_Text>().text = "小";
        MediumText.GetComponent<TMP_Text>().text = "中";
        LargeText.GetComponent<TMP_Text>().text = "大";
        QuitText.GetComponent<TMP_Text>().text = "退出";
        CloseText.GetComponent<TMP_Text>().text = "返回";
        HourText.GetComponent<TMP_Text>().text = "12小时";
        FishText.GetComponent<TMP_Text>().text = "小鱼";
        ShowText.GetComponent<TMP_Text>().text = "显示";
        DateText.GetComponent<TMP_Text>().text = "日期";
        ClockText.GetComponent<TMP_Text>().text = "时钟";
        
        // The flag is set after the labels and before the icon update, because UpdateButtonIcon
        // and Save both read it.
        isChinese = true;
        UpdateButtonIcon();
    }

    public void SetAllWordsToEnglish()
    {
        SettingText.GetComponent<TMP_Text>().text = "SETTING";
        DialogueExplainationText.GetComponent<TMP_Text>().text = "[CLICK ON DIALOGUE], RETURN TO CLOCK";
        TimeText.GetComponent<TMP_Text>().text = "TIME";
        DisplayText.GetComponent<TMP_Text>().text = "WINDOW";
        LanguageText.GetComponent<TMP_Text>().text = "LANGUAGE";
        SecondText.GetComponent<TMP_Text>().text = "SECOND";
        SmallText.GetComponent<TMP_Text>().text = "SMALL";
        MediumText.GetComponent<TMP_Text>().text = "HALF";
        LargeText.GetComponent<TMP_Text>().text = "LARGE";
        QuitText.GetComponent<TMP_Text>().text = "QUIT";
        CloseText.GetComponent<TMP_Text>().text = "RETURN";
        HourText.GetComponent<TMP_Text>().text = "12-HOUR";
        FishText.GetComponent<TMP_Text>().text = "FISH";
        ShowText.GetComponent<TMP_Text>().text = "DISPLAY";
        DateText.GetComponent<TMP_Text>().text = "DATE";
        ClockText.GetComponent<TMP_Text>().text = "CLOCK";
        
        isChinese = false;
        UpdateButtonIcon();
    }
    
    private void SetCNFontSize(int fontsize)
    {
        SettingText.GetComponent<TMP_Text>().fontSize = 80;
        TimeText.GetComponent<TMP_Text>().fontSize = fontsize;
        DisplayText.GetComponent<TMP_Text>().fontSize = fontsize;
        LanguageText.GetComponent<TMP_Text>().fontSize = fontsize;
        FishText.GetComponent<TMP_Text>().fontSize = fontsize;
    }
    
    private void SetENFontSize(int fontsize)
    {
        SettingText.GetComponent<TMP_Text>().fontSize = 60;
        TimeText.GetComponent<TMP_Text>().fontSize = fontsize;
        DisplayText.GetComponent<TMP_Text>().fontSize = fontsize;
        LanguageText.GetComponent<TMP_Text>().fontSize = fontsize;
        FishText.GetComponent<TMP_Text>().fontSize = fontsize;
    }

    /// <summary>
    /// Reads the static flag, so it reflects the last label switch made by any instance.
    /// </summary>
    public static bool CurrentLanguageIsChinese()
    {
        return isChinese;
    }

    /// <summary>
    /// Saves once more at exit with the current static value.
    /// </summary>
    void OnApplicationQuit()
    {
        isChineseToSave = isChinese;
        SaveSystem.SaveLanguageManager(this);
    }
    
    private void Save()
    {
        isChineseToSave = isChinese;
        SaveSystem.SaveLanguageManager(this);
    }
}
