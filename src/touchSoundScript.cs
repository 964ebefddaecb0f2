using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class touchSoundScript: MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The clip plays at the volume set in settings.
        GetComponent<AudioSource>().volume = settingManager.AFXVolume;

        GetComponent<soundFade>().SoundDown();
        StartCoroutine(destroyThis());
    }

    IEnumerator destroyThis()
    {
        // Destroys the sound object one second after it is started.
        yield return new WaitForSeconds(1); // sound time - fade time

        Destroy(this.gameObject);
    }
}
