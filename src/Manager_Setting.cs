/*
 * Runs the settings panel and the first-run tips panel. The buttons only flip GameIsPaused and
 * swap which of the gear and close buttons is visible. Update reads that flag every frame, feeds
 * it to the panel's animator, and opens or hides the panel content. The tips panel shows while
 * needTips is set and closes either on its button or after about 20 seconds. needTips is then
 * saved as false, so the tips do not return on later launches.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Manager_Setting : MonoBehaviour
{
    private Animator animator;
    private Animator beginnerAnimator;
    public bool GameIsPaused;
    public GameObject PauseMenuUI;
    public GameObject PauseMenuUIContent;
    public GameObject TipsMenuUI;
    public GameObject TipsMenuUIContent;
    public Button SettingButton;
    public Button CloseButton;
    public Button QuitApplicationButton;
    private float tipsTimer;
    public bool needTips;
    /// <summary>
    /// Seconds after which the tips close on their own.
    /// </summary>
    private float frozenTime = 20;
    private bool closeTips;
    public GameObject TipsText;
    public GameObject TipsSettingText;
    public GameObject TipsSoundText;
    public GameObject TipsDialogueText;
    public GameObject TipsKnownText;

    void Start()
    {
        animator = PauseMenuUI.GetComponent<Animator>();
        beginnerAnimator = TipsMenuUI.GetComponent<Animator>();
        CloseButton.gameObject.SetActive(false);
        if (PauseMenuUIContent.activeSelf)
        {
            PauseMenuUIContent.SetActive(false);
        }

        SettingButton.onClick.AddListener(OpenSetting);
        CloseButton.onClick.AddListener(CloseSetting);
        QuitApplicationButton.onClick.AddListener(QuitSetting);

        // The saved settings file keeps whether the tips are still needed, so they show until they
        // are dismissed or time out.
        SettingManagerData data = SaveSystem.LoadSettingManager();
        if (data != null)
        {
            needTips = data.needTips;
        }
        else
        {
            // With no saved settings, treat it as a first run and show the tips.
            needTips = true;
        }

        TipsTextAdjust();

        if (needTips)
        {
            TipsMenuUI.SetActive(true);
            // The tips animator stays off while the tips show and is turned back on when they are
            // dismissed.
            beginnerAnimator.enabled = false;
        }
        else
        {
            TipsMenuUI.SetActive(false);
        }
    }

    private void TipsTextAdjust()
    {
        if (SystemLanguageIsCN())
        {
            TipsText.GetComponent<TMP_Text>().text = "提示";
            TipsSettingText.GetComponent<TMP_Text>().text = "点击左下齿轮, 进入设置界面";
            TipsSoundText.GetComponent<TMP_Text>().text = "点击小喇叭, 打开背景白噪音";
            TipsDialogueText.GetComponent<TMP_Text>().text = "语录随机出现, 点击返回时钟";
            TipsKnownText.GetComponent<TMP_Text>().text = "好的";
        }
        else
        {
            TipsText.GetComponent<TMP_Text>().text = "TIPS";
            TipsSettingText.GetComponent<TMP_Text>().text = "CLICK GEAR ICON ON THE BOTTOM LEFT TO OPEN SETTING";
            TipsSoundText.GetComponent<TMP_Text>().text = "CLICK THE SPEAKER TO OPEN WATER WHITE NOISE";
            TipsDialogueText.GetComponent<TMP_Text>().text = "DIALOGUE APPEAR RANDOMLY, CLICK ON IT TO RETURN TO CLOCK";
            TipsKnownText.GetComponent<TMP_Text>().text = "OK";
        }
    }
    
    private bool SystemLanguageIsCN()
    {
        return Application.systemLanguage == SystemLanguage.Chinese ||
               Application.systemLanguage == SystemLanguage.ChineseSimplified ||
               Application.systemLanguage == SystemLanguage.ChineseTraditional;
    }

    void Update()
    {
        // The panel animator's clicked parameter follows the pause flag every frame while the
        // panel object is active.
        if (PauseMenuUI.activeSelf)
        {
            animator.SetBool("clicked", GameIsPaused);
        }

        if (!GameIsPaused)
        {
            Resume();
        }
        else
        {
            Pause();
        }

        // Closes the tips when the button was pressed or when the floored timer equals 20, which
        // holds for the whole second from 20 to just under 21. Example: tipsTimer 20.3 floors to
        // 20 and closes them. Once needTips is false, neither branch runs again.
        if ((needTips && closeTips) || (needTips && (Mathf.Floor(tipsTimer) == frozenTime)))
        {
            beginnerAnimator.enabled = true;
            tipsTimer = 0;
            needTips = false;
            TipsMenuUIContent.SetActive(false);
            CloseTipsMenu();
            // Saves right away, so dismissed tips stay dismissed even without a normal exit.
            Save();
        }
        else if(needTips)
        {
            tipsTimer += Time.deltaTime; 
        }
    }

    private void CloseTipsMenu()
    {
        // Only an active tips object needs the delayed hide.
        if (TipsMenuUI.activeSelf)
        {
            StartCoroutine(CloseTipsMenuUI());
        }
    }

    private IEnumerator CloseTipsMenuUI()
    {
        // Waits a little over 1 s for the closing animation before hiding the object.
        yield return new WaitForSeconds(1.01f);
        TipsMenuUI.SetActive(false);
    }

    /// <summary>
    /// Only sets state; Update opens the panel on the next frame.
    /// </summary>
    public void OpenSetting()
    {
        GameIsPaused = true;
        CloseButton.gameObject.SetActive(true);
        SettingButton.gameObject.SetActive(false);
    }

    public void CloseSetting()
    {
        GameIsPaused = false;
        CloseButton.gameObject.SetActive(false);
        SettingButton.gameObject.SetActive(true);
    }

    private void Resume()
    {
        if (PauseMenuUIContent.activeSelf)
        {
            StartCoroutine(ClosePauseMenuUI());
        }
    }

    /// <summary>
    /// Hides the content after 0.012 s; Resume starts this on each frame that the content is still
    /// active while unpaused.
    /// </summary>
    IEnumerator ClosePauseMenuUI()
    {
        yield return new WaitForSeconds(0.012f);
        PauseMenuUIContent.SetActive(false);
    }

    private void Pause()
    {
        // Opening is immediate, unlike closing, which waits on ClosePauseMenuUI.
        if (!PauseMenuUIContent.activeSelf)
        {
            PauseMenuUIContent.SetActive(true);
        }
    }

    public void OnCloseTipsButtonPress()
    {
        closeTips = true;
    }
    
    void OnApplicationQuit()
    {
        SaveSystem.SaveSettingManager(this);
    }
    
    private void Save()
    {
        SaveSystem.SaveSettingManager(this);
    }

    public void QuitSetting()
    {
        Application.Quit();
    }
}
