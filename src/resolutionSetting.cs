/*
 * Sets a 1920x1080 resolution on Awake and keeps the current fullscreen state.
 */
using UnityEngine;

public class resolutionSetting : MonoBehaviour
{
    private void Awake()
    {
        Screen.SetResolution(1920, 1080, Screen.fullScreen);
    }
}
