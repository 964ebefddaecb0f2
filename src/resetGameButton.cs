/*
 * Starts a reset by fading stage objects with lightDownObjects(0.5f) and playing a touch sound, at
 * most once per scene load, only while isBloomEnd is set and at least one star exists.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class resetGameButton : MonoBehaviour
{
    public bool isBloomEnd = false;
    bool once = true;

    // Use this for initialization
    void Start()
    {
        once = true;
    }

    public void ResetGame(BaseEventData ev)
    {
        if (once && isBloomEnd && GameObject.FindGameObjectsWithTag("star").Length > 0)
        {
            Camera.main.GetComponent<SceneChangeMotionInGame>().lightDownObjects(0.5f);
            once = false;
            AFXManagerScript.AFXObject.GetComponent<AFXManagerScript>().touchSound();
        }
    }
}
