/*
 * Serializable snapshot of the display manager's 24-hour and clock-visibility flags, copied once
 * at construction.
 */
using UnityEngine;

[System.Serializable] 
public class DisplayManagerData
{
    public bool isTime24;
    public bool isDisplayClock;
    
    public DisplayManagerData(Manager_Display displayManager)
    {
        isDisplayClock = displayManager.isDisplayClock;
        isTime24 = displayManager.isTime24;
    }
}
