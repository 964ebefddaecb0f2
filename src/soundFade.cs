/*
 * Fades every AudioSource on this GameObject in or out, one source after another, by writing a
 * scaled volume each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class soundFade : MonoBehaviour
{
    AudioSource[] audios;
    /// <summary>
    /// For each source, holds the target volume of a fade-in or the starting volume of a fade-out,
    /// filled before the fade starts.
    /// </summary>
    float[] originVolume;

    private void Awake()
    {
        audios = GetComponents<AudioSource>();
        originVolume = new float[audios.Length];
    }

    public void SoundUp(float _originVolume)
    {
        for (int i = 0; i < audios.Length; i++)
        {
            originVolume[i] = _originVolume;
        }

        StartCoroutine(LerpVolumeUp());
    }

    public void SoundDown()
    {
        for (int i = 0; i < audios.Length; i++)
        {
            originVolume[i] = audios[i].volume;
        }

        StartCoroutine(LerpVolumeDown());
    }

    IEnumerator LerpVolumeUp()
    {
        for (int j = 0; j < audios.Length; j++)
        {
            // Each source takes 120 frames, so with two sources the second starts rising only
            // after the first is full.
            for (int i = 1; i <= 120; i++)
            {
                audios[j].volume = originVolume[j] * (i / 120f);
                yield return null;
            }
        }
    }

    IEnumerator LerpVolumeDown()
    {
        for (int j = 0; j < audios.Length; j++)
        {
            // A fade-out takes 30 frames per source, going from the volume read in SoundDown down
            // to 0.
            for (int i = 1; i <= 30; i++)
            {
                audios[j].volume = originVolume[j] * (1.0f - (i / 30f));
                yield return null;
            }
        }
    }
}
