/*
 * Copies the stage unlock arrays of stageManagerScript and the four static settings of
 * settingManager into two small serializable holders, and writes each holder as its own JSON file.
 * Loading reads the file and copies the fields back. Saving and loading pair up by field name, so
 * a holder field must keep its name for earlier files to load into it.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// Keeps the progress and the settings as JSON files under Application.persistentDataPath. With
/// no file, loading leaves the defaults as they are.
/// </summary>
public class saveGame
{
    [System.Serializable]
    public class progressData
    {
        public bool[] stageUnlockStatus;
        public bool[] stageHardUnlockStatus;
    }

    [System.Serializable]
    public class settingData
    {
        public float volume;
        public float AFXVolume;
        public bool isVibrate;
        public bool isLowPerformanceMode;
    }

    static string ProgressPath()
    {
        return Application.persistentDataPath + "/progress.json";
    }

    static string SettingPath()
    {
        return Application.persistentDataPath + "/setting.json";
    }

    public static void SaveData()
    {
        progressData data = new progressData();
        // The arrays are referenced, not copied, and are serialized at once.
        data.stageUnlockStatus = stageManagerScript.stageUnlockStatus;
        data.stageHardUnlockStatus = stageManagerScript.stageHardUnlockStatus;
        File.WriteAllText(ProgressPath(), JsonUtility.ToJson(data));
    }

    public static void LoadData()
    {
        if (File.Exists(ProgressPath()))
        {
            progressData data = JsonUtility.FromJson<progressData>(File.ReadAllText(ProgressPath()));
            // Replaces the arrays with new ones whose length comes from the file, not from what
            // stageManagerScript held before.
            stageManagerScript.stageUnlockStatus = data.stageUnlockStatus;
            stageManagerScript.stageHardUnlockStatus = data.stageHardUnlockStatus;
        }
    }

    public static void SaveSettings()
    {
        settingData data = new settingData();
        data.volume = settingManager.volume;
        data.AFXVolume = settingManager.AFXVolume;
        data.isVibrate = settingManager.isVibrate;
        data.isLowPerformanceMode = settingManager.isLowPerformanceMode;
        File.WriteAllText(SettingPath(), JsonUtility.ToJson(data));
    }

    public static void LoadSetting()
    {
        if (File.Exists(SettingPath()))
        {
            // A key missing from the file leaves its field at 0 or false, because settingData has
            // no initial values, and that value then overwrites the current setting.
            settingData data = JsonUtility.FromJson<settingData>(File.ReadAllText(SettingPath()));
            settingManager.volume = data.volume;
            settingManager.AFXVolume = data.AFXVolume;
            settingManager.isVibrate = data.isVibrate;
            settingManager.isLowPerformanceMode = data.isLowPerformanceMode;
        }
    }
}
