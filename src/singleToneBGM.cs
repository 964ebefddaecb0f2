/*
 * Keeps a single background-music object across scene loads: the first instance survives loads,
 * and later copies destroy themselves. In each frame, the source volume follows
 * settingManager.volume.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class singleToneBGM : MonoBehaviour
{
    public static GameObject BGMObject = null;

    private void Start()
    {
        StartCoroutine(startSetup());
    }

    IEnumerator startSetup()
    {
        stageNameAnimation.setUpNames();

        if (BGMObject == null)
        {
            BGMObject = gameObject;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }

        GetComponent<AudioSource>().volume = 0.0f;
        GetComponent<soundFade>().SoundUp(settingManager.volume);

        // Playback starts one frame after the fade is requested.
        yield return null;

        GetComponent<AudioSource>().Play();
    }

    private void Update()
    {
        if (settingManager.volume != GetComponent<AudioSource>().volume)
        {
            GetComponent<AudioSource>().volume = settingManager.volume;
        }
    }
}
