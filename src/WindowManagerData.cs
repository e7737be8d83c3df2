/*
 * Serializable copy of Manager_WindowSize's small, medium and large window flags, built for
 * SaveSystem to write and read back as one record.
 */
using UnityEngine;

[System.Serializable]
public class WindowManagerData
{
    public bool isSmallWindow;
    public bool isMediumWindow;
    public bool isLargeWindow;

    public WindowManagerData(Manager_WindowSize windowSizeManager)
    {
        isSmallWindow = windowSizeManager.isSmallWindow;
        isMediumWindow = windowSizeManager.isMediumWindow;
        isLargeWindow = windowSizeManager.isLargeWindow;
    }
}
