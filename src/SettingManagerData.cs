/*
 * Serializable snapshot of Manager_Setting's needTips flag for SaveSystem to write.
 */
using UnityEngine;

[System.Serializable]
public class SettingManagerData
{
    public bool needTips;
    public SettingManagerData(Manager_Setting settingManager)
    {
        needTips = settingManager.needTips;
    }
}
