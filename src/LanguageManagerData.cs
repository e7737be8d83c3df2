/*
 * Serializable language snapshot that reads isChineseToSave, so callers must refresh that field
 * before constructing it.
 */
using UnityEngine;

[System.Serializable] 
public class LanguageManagerData
{
    public bool isChinese;
    
    public LanguageManagerData(Manager_Language languageManager)
    {
        isChinese = languageManager.isChineseToSave;
    }
}
