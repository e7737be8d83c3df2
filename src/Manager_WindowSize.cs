/*
 * Offers three window sizes scaled from the main window's display, shows which one is active
 * through on/off icon pairs, and saves the choice. Start loads the saved flags, defaulting to
 * medium, reads the display size and applies the chosen size. Each Set method clears the other two
 * flags, resizes, refreshes all three icon pairs and saves, so exactly one flag is true after any
 * of them runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Manager_WindowSize : MonoBehaviour
{
    [SerializeField]private Image SmallOnIcon;
    [SerializeField]private Image SmallOffIcon;
    [SerializeField]private Image MediumOnIcon;
    [SerializeField]private Image MediumOffIcon;
    [SerializeField]private Image LargeOnIcon;
    [SerializeField]private Image LargeOffIcon;
    
    public bool isSmallWindow;
    public bool isMediumWindow;
    public bool isLargeWindow;

    /// <summary>
    /// Display size read in Start; the Set methods divide it, so they need Start to have run first
    /// or they compute 0 by 0.
    /// </summary>
    private float playerScreenWidth;
    private float playerScreenHeight;

    private DisplayInfo mainWindowInfo;

    void Start()
    {
        WindowManagerData data = SaveSystem.LoadWindowSizeManager();
        
        if (data != null)
        {
            isLargeWindow = data.isLargeWindow;
            isMediumWindow = data.isMediumWindow;
            isSmallWindow = data.isSmallWindow;
        }
        else
        {
            isLargeWindow = false;
            isMediumWindow = true;
            isSmallWindow = false;
        }
        
        mainWindowInfo = Screen.mainWindowDisplayInfo;
        playerScreenHeight = mainWindowInfo.height;
        playerScreenWidth = mainWindowInfo.width;
        
        // If the saved data holds several true flags, small wins over large, and anything else
        // falls back to medium.
        if (isSmallWindow)
        {
            SetSmallWindow();
        }
        else if (isLargeWindow)
        {
            SetLargeWindow();
        }
        else
        {
            SetMediumWindow();
        }
        
        UpdateButtonIcon();
    }

    private void UpdateButtonIcon()
    {
        UpdateSmallButtonIcon();
        UpdateMediumButtonIcon();
        UpdateLargeButtonIcon();
    }

    public void UpdateSmallButtonIcon()
    {
        if (isSmallWindow)
        {
            SmallOnIcon.enabled = true;
            SmallOffIcon.enabled = false;
        }
        else
        {
            SmallOnIcon.enabled = false;
            SmallOffIcon.enabled = true;
        }
    }

    public void UpdateMediumButtonIcon()
    {
        if (isMediumWindow)
        {
            MediumOnIcon.enabled = true;
            MediumOffIcon.enabled = false;
        }
        else
        {
            MediumOnIcon.enabled = false;
            MediumOffIcon.enabled = true;
        }
    }
    

    public void UpdateLargeButtonIcon()
    {
        if (isLargeWindow)
        {
            LargeOnIcon.enabled = true;
            LargeOffIcon.enabled = false;
        }
        else
        {
            LargeOnIcon.enabled = false;
            LargeOffIcon.enabled = true;
        }
    }
    
    public void SetSmallWindow()
    {
        isSmallWindow = true;
        isMediumWindow = false;
        isLargeWindow = false;
        
        // A quarter of each dimension: a 1920x1080 display gives 480x270, with any fraction
        // dropped by the int cast.
        Screen.SetResolution((int)(playerScreenWidth / 4), (int)(playerScreenHeight/ 4), FullScreenMode.Windowed);
        UpdateButtonIcon();
        Save();
    }
    
    public void SetMediumWindow()
    {
        isSmallWindow = false;
        isMediumWindow = true;
        isLargeWindow = false;
        
        // Half size, windowed: 1920x1080 becomes 960x540.
        Screen.SetResolution((int)(playerScreenWidth / 2), (int)(playerScreenHeight/ 2) ,FullScreenMode.Windowed);
        UpdateButtonIcon();
        Save();
    }
    
    public void SetLargeWindow()
    {
        isSmallWindow = false;
        isMediumWindow = false;
        isLargeWindow = true;
        
        // Full display size in borderless full-screen window mode rather than windowed.
        Screen.SetResolution((int)playerScreenWidth, (int)playerScreenHeight, FullScreenMode.FullScreenWindow);
        UpdateButtonIcon();
        Save();
    }
    
    /// <summary>
    /// Saves the current flags once more at exit.
    /// </summary>
    void OnApplicationQuit()
    {
        SaveSystem.SaveWindowSizeManager(this);
    }
    
    private void Save()
    {
        SaveSystem.SaveWindowSizeManager(this);
    }
}
