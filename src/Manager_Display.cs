/*
 * Keeps two flags, for the clock style and for whether any clock shows, and applies them as the
 * active states of the two clock objects, so at most one is active. Start loads the saved flags,
 * or sets both to true when nothing is saved. Each switch flips one flag, reapplies it and saves
 * at once, and quitting saves again.
 */
using UnityEngine;

/// <summary>
/// Switches between the 24-hour and the 12-hour clock, and shows or hides the clock.
/// </summary>
public class Manager_Display : MonoBehaviour
{
    public bool isTime24;
    public bool isDisplayClock;
    public GameObject clock24;
    public GameObject clock12;

    void Start()
    {
        DisplayManagerData data = SaveSystem.LoadDisplayManager();
        if (data != null)
        {
            isTime24 = data.isTime24;
            isDisplayClock = data.isDisplayClock;
        }
        else
        {
            isTime24 = true;
            isDisplayClock = true;
        }

        UpdateClock();
    }

    public void SwitchTime24()
    {
        isTime24 = !isTime24;
        UpdateClock();
        Save();
    }

    public void SwitchDisplayClock()
    {
        isDisplayClock = !isDisplayClock;
        UpdateClock();
        Save();
    }

    private void UpdateClock()
    {
        clock24.SetActive(isDisplayClock && isTime24);
        clock12.SetActive(isDisplayClock && !isTime24);
    }

    void OnApplicationQuit()
    {
        SaveSystem.SaveDisplayManager(this);
    }

    private void Save()
    {
        SaveSystem.SaveDisplayManager(this);
    }
}
