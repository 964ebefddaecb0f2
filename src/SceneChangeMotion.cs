/*
 * Fades the screen out to strong bloom and then loads the game scene, or fades it back in, by
 * changing bloom intensity and threshold on a shared post-processing profile. Each public fade
 * first sets the profile to one end of its range. It then takes one sixtieth of the distance as a
 * per-frame step and starts a coroutine that applies one step per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;

public class SceneChangeMotion : MonoBehaviour
{
    public PostProcessingProfile profile;

    /// <summary>
    /// Threshold bounds (the gamma pair) and intensity bounds; a low intensity goes with a high
    /// threshold, and a high intensity with a low one.
    /// </summary>
    const float minGamma = 0, maxGamma = 1.19f, minIntensity = 1.37f, maxIntensity = 16f;

    float gammaChange, intensityChange;

    private void Start()
    {
        settingDownLight();
    }

    void settingDownLight()
    {
        var bloomSetting = profile.bloom.settings;
        bloomSetting.bloom.intensity = minIntensity;
        bloomSetting.bloom.threshold = maxGamma;
        profile.bloom.settings = bloomSetting;
    }

    void settingUpLight()
    {
        var bloomSetting = profile.bloom.settings;
        bloomSetting.bloom.intensity = maxIntensity;
        bloomSetting.bloom.threshold = minGamma;
        profile.bloom.settings = bloomSetting;
    }

    public void lightOutScreen()
    {
        settingDownLight();
        // The steps come from the values just set, so about 60 frames cover the range: the
        // threshold falls by 1.19/60 ≈ 0.0198 and the intensity rises by (16-1.37)/60 ≈ 0.244 per
        // frame.
        gammaChange = profile.bloom.settings.bloom.threshold/60;
        intensityChange = (maxIntensity-profile.bloom.settings.bloom.intensity) / 60;
        StartCoroutine(lightOutScreenCoroutine());
    }

    public void lightInScreen()
    {
        settingUpLight();
        gammaChange = (maxGamma - profile.bloom.settings.bloom.threshold) / 60;
        intensityChange = (profile.bloom.settings.bloom.intensity - minIntensity) / 60;
        StartCoroutine(lightInScreenCoroutine());
    }

    IEnumerator lightOutScreenCoroutine()
    {
        // The loop ends once intensity reaches 16; after a quarter-second pause the game scene
        // loads.
        while(profile.bloom.settings.bloom.intensity<maxIntensity)
        {
            var bloomSetting = profile.bloom.settings;
            bloomSetting.bloom.intensity += intensityChange;
            bloomSetting.bloom.threshold -= gammaChange;
            profile.bloom.settings = bloomSetting;
            yield return null;
        }

        yield return new WaitForSeconds(0.25f);

        SceneManager.LoadScene("gameScene");
    }

    IEnumerator lightInScreenCoroutine()
    {
        yield return new WaitForSeconds(0.25f);

        while (profile.bloom.settings.bloom.intensity > minIntensity)
        {
            var bloomSetting = profile.bloom.settings;
            bloomSetting.bloom.intensity -= intensityChange;
            bloomSetting.bloom.threshold += gammaChange;
            profile.bloom.settings = bloomSetting;
            yield return null;
        }
    }
}
