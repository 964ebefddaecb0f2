/*
 * Holds static unlock flags for normal and hard mode, with 500 each indexed by button id - 1, and
 * a map from button id to button object. Start builds the map first so that the link drawing in
 * updateStatus can look up predecessor buttons.
 */
using System.Collections.Generic;
using UnityEngine;

public class stageManagerScript: MonoBehaviour
{
    public static int stageCount = 500;
    public static bool[] stageUnlockStatus = new bool[stageCount];

    public Dictionary<int, GameObject> stageButtonId = new Dictionary<int, GameObject>();

    public static bool[] stageHardUnlockStatus = new bool[stageCount];

    public static bool isHardMode = false;

    void Awake()
    {

    }

    void Start()
    {
        UpdateDictionary();

        updateStatus();
    }

    public void updateStatus()
    {
        if (isHardMode)
        {
            foreach (GameObject go in GameObject.FindGameObjectsWithTag("stageButton"))
            {
                go.GetComponent<stageLockUnlockScript>().hardModeIsUnlock();
            }
        }
        else
        {
            foreach (GameObject go in GameObject.FindGameObjectsWithTag("stageButton"))
            {
                go.GetComponent<stageLockUnlockScript>().UpdateStatus();
            }
        }
    }

    private void UpdateDictionary() // must call after start
    {
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("stageButton"))
        {
            // Dictionary.Add throws if two buttons share an id.
            stageButtonId.Add(go.GetComponent<stageButtonScript>().buttonId, go);
        }
    }

    public GameObject GetStageButtonObjectById(int id)
    {
        GameObject returnValue;
        // TryGetValue leaves the value null for an unknown id, so callers receive null.
        stageButtonId.TryGetValue(id, out returnValue);

        return returnValue;
    }
}
