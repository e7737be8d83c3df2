/*
 * Serializable snapshot that copies the clock manager's date and seconds display flags at
 * construction, for saving.
 */
using UnityEngine;

[System.Serializable] 
public class ClockManagerData
{
    public bool isShowDate;
    public bool isShowSecond;
    
    public ClockManagerData(Manager_Clock clockManager)
    {
        isShowDate = clockManager.isShowDate;
        isShowSecond = clockManager.isShowSecond;
    }
}
