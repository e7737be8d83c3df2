/*
 * Holds the clock's show-seconds and show-date flags. Start restores them from the saved clock
 * file and sets both to false when nothing loads. Each toggle, and quitting the application,
 * writes the current pair back through SaveSystem.
 */
using UnityEngine;

public class Manager_Clock : MonoBehaviour
{
    public bool isShowSecond;
    public bool isShowDate;

    void Start()
    {
        ClockManagerData data = SaveSystem.LoadClockManager();
        // A missing file makes the loader log an error and return null, so a first launch ends up
        // in the else branch.
        if (data != null)
        {
            isShowDate = data.isShowDate;
            isShowSecond = data.isShowSecond;
        }
        else
        {
            isShowDate = false;
            isShowSecond = false;
        }

    }

    public void ShowSecond()
    {
        isShowSecond = !isShowSecond;
        Save();
        Debug.Log("isShowSecond: " + isShowSecond);
    }

    public void ShowDate()
    {
        isShowDate = !isShowDate;
        Save();
        Debug.Log("isShowDate: " + isShowDate);
    }

    void OnApplicationQuit()
    {
        SaveSystem.SaveClockManager(this);
    }

    private void Save()
    {
        SaveSystem.SaveClockManager(this);
    }
}
