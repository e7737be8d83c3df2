/*
 * Saves each manager's settings to its own file under Application.persistentDataPath and reads
 * them back. Every Save method copies the live manager into its serializable data class and writes
 * it with BinaryFormatter, replacing any earlier file. Every Load method returns the deserialized
 * data object, or null when the file is absent. Callers must therefore handle a null result, as
 * Manager_Clock does by falling back to defaults. The Save and Load methods for one manager must
 * agree on both the file name and the data type.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;

/// <summary>
/// Has only static methods and no instance state, so each call builds its own formatter and stream.
/// </summary>
public class SaveSystem
{
    public static void SaveDisplayManager(Manager_Display displayManager)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        string path = Application.persistentDataPath + "/displayManager.data";
        // FileMode.Create truncates an existing file, so a save always replaces the whole previous
        // record rather than appending to it.
        FileStream stream = new FileStream(path, FileMode.Create);
        // The snapshot is taken here; later changes to the manager reach the disk only on the next
        // save.
        DisplayManagerData data = new DisplayManagerData(displayManager);
        formatter.Serialize(stream, data);
        stream.Close();
    }
    public static DisplayManagerData LoadDisplayManager()
    {
        string path = Application.persistentDataPath + "/displayManager.data";
        // Opening a missing file with FileMode.Open would throw, so this check turns absence into
        // a plain null result.
        if (File.Exists(path)) {
            BinaryFormatter formatter = new BinaryFormatter();
            FileStream stream = new FileStream(path, FileMode.Open);
            // If the file holds an object of another type, the as-cast gives null instead of
            // throwing, so callers see the same null as for a missing file.
            DisplayManagerData data = formatter.Deserialize(stream) as DisplayManagerData;
            stream.Close();
            return data;
        }
        return null;
    }

    public static void SaveLanguageManager(Manager_Language languageManager)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        string path = Application.persistentDataPath + "/languageManager.data";
        FileStream stream = new FileStream(path, FileMode.Create);
        LanguageManagerData data = new LanguageManagerData(languageManager);
        formatter.Serialize(stream, data);
        stream.Close();
    }
    public static LanguageManagerData LoadLanguageManager()
    {
        string path = Application.persistentDataPath + "/languageManager.data";
        if (File.Exists(path)) {
            BinaryFormatter formatter = new BinaryFormatter();
            FileStream stream = new FileStream(path, FileMode.Open);
            LanguageManagerData data = formatter.Deserialize(stream) as LanguageManagerData;
            stream.Close();
            return data;
        }
        return null;
    }

    public static void SaveWindowSizeManager(Manager_WindowSize windowSizeManager)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        string path = Application.persistentDataPath + "/windowSizeManager.data";
        FileStream stream = new FileStream(path, FileMode.Create);

        // Window size is saved with WindowManagerData, which copies the small, medium and large
        // flags.
        WindowManagerData data = new WindowManagerData(windowSizeManager);
        formatter.Serialize(stream, data);
        stream.Close();
    }

    public static WindowManagerData LoadWindowSizeManager()
    {
        string path = Application.persistentDataPath + "/windowSizeManager.data";
        if (File.Exists(path)) {
            BinaryFormatter formatter = new BinaryFormatter();
            FileStream stream = new FileStream(path, FileMode.Open);
            WindowManagerData data = formatter.Deserialize(stream) as WindowManagerData;
            stream.Close();
            return data;
        }
        return null;
    }

    public static void SaveFishManager(Manager_Fish fishManager)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        string path = Application.persistentDataPath + "/fishManager.data";
        FileStream stream = new FileStream(path, FileMode.Create);
        FishManagerData data = new FishManagerData(fishManager);
        formatter.Serialize(stream, data);
        stream.Close();
    }
    public static FishManagerData LoadFishManager()
    {
        string path = Application.persistentDataPath + "/fishManager.data";
        if (File.Exists(path)) {
            BinaryFormatter formatter = new BinaryFormatter();
            FileStream stream = new FileStream(path, FileMode.Open);
            FishManagerData data = formatter.Deserialize(stream) as FishManagerData;
            stream.Close();
            return data;
        }
        return null;
    }

    public static void SaveSoundManager(Manager_Sound soundManager)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        string path = Application.persistentDataPath + "/soundManager.data";
        FileStream stream = new FileStream(path, FileMode.Create);
        SoundManagerData data = new SoundManagerData(soundManager);
        formatter.Serialize(stream, data);
        stream.Close();
    }
    public static SoundManagerData LoadSoundManager()
    {
        string path = Application.persistentDataPath + "/soundManager.data";
        if (File.Exists(path)) {
            BinaryFormatter formatter = new BinaryFormatter();
            FileStream stream = new FileStream(path, FileMode.Open);
            SoundManagerData data = formatter.Deserialize(stream) as SoundManagerData;
            stream.Close();
            return data;
        } else {
            // Unlike the display, language, window-size and fish loaders, this one logs an error
            // when the file is missing, which happens on every first run.
            Debug.LogError("Save file not found in " + path);
            return null;
        }
    }

    public static void SaveSettingManager(Manager_Setting settingManager)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        string path = Application.persistentDataPath + "/settingManager.data";
        FileStream stream = new FileStream(path, FileMode.Create);
        SettingManagerData data = new SettingManagerData(settingManager);
        formatter.Serialize(stream, data);
        stream.Close();
    }

    public static SettingManagerData LoadSettingManager()
    {
        string path = Application.persistentDataPath + "/settingManager.data";
        if (File.Exists(path)) {
            BinaryFormatter formatter = new BinaryFormatter();
            FileStream stream = new FileStream(path, FileMode.Open);
            SettingManagerData data = formatter.Deserialize(stream) as SettingManagerData;
            stream.Close();
            return data;
        }
        // Reached only when the file is absent; the error is logged before returning null.
        Debug.LogError("Save file not found in " + path);
        return null;
    }

    public static void SaveClockManager(Manager_Clock clockManager)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        string path = Application.persistentDataPath + "/clockManager.data";
        FileStream stream = new FileStream(path, FileMode.Create);
        // Manager_Clock calls this on every toggle and on quit, so the file is rewritten each time
        // either flag changes.
        ClockManagerData data = new ClockManagerData(clockManager);
        formatter.Serialize(stream, data);
        stream.Close();
    }

    public static ClockManagerData LoadClockManager()
    {
        // Must match the path used in SaveClockManager above, or saved flags are never found.
        string path = Application.persistentDataPath + "/clockManager.data";
        if (File.Exists(path)) {
            BinaryFormatter formatter = new BinaryFormatter();
            FileStream stream = new FileStream(path, FileMode.Open);
            ClockManagerData data = formatter.Deserialize(stream) as ClockManagerData;
            stream.Close();
            return data;
        }
        // Manager_Clock.Start calls this at launch, so a first run logs this error and then uses
        // the default flags.
        Debug.LogError("Save file not found in " + path);
        return null;
    }
}
