/*
 * Runs the bloom fade-in when a play scene opens, and the fade-out that reloads that same scene,
 * with a resting intensity of 6. Each public fade stops the coroutine held in lightCoroutine
 * before starting its own, so a new fade does not run alongside an old one. A static flag lets the
 * next Start skip the fade-in. lightDownObjects blocks touch and dims the board ahead of a reload.
 * When a fade-in ends, it starts the stage-name animation and flags the reset button's bloom as
 * ended.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;

public class SceneChangeMotionInGame : MonoBehaviour
{
    public PostProcessingProfile profile;
    const float minGamma = 0, maxGamma = 1.19f, minIntensity = 6f, maxIntensity = 16f;
    /// <summary>
    /// When set, the next Start skips the fade-in; Start then clears it, so the skip applies only
    /// once.
    /// </summary>
    public static bool noChangeMotion = false;
    float gammaChange, intensityChange;
    /// <summary>
    /// Holds the running fade coroutine, or null once a fade has finished stepping.
    /// </summary>
    Coroutine lightCoroutine = null;

    private void Start()
    {
        if (!noChangeMotion)
        {
            lightInScreen();
        }
        else
        {
            GameObject resetButton = GameObject.Find("reset");
            if (resetButton != null)
            {
                // With no fade-in, the reset button is flagged here; otherwise the fade-in flags
                // it when it ends.
                resetButton.GetComponent<resetGameButton>().isBloomEnd = true;
            }
            noChangeMotion = false;
        }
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
        if (lightCoroutine != null)
        {
            StopCoroutine(lightCoroutine);
        }

        settingDownLight();
        gammaChange = profile.bloom.settings.bloom.threshold / 60;
        // The threshold falls by 1.19/60 per frame, and the intensity rises by (16-6)/60 ≈ 0.167
        // per frame.
        intensityChange = (maxIntensity - profile.bloom.settings.bloom.intensity) / 60;
        lightCoroutine = StartCoroutine(lightOutScreenCoroutine());
    }

    public void lightInScreen()
    {
        if (lightCoroutine != null)
        {
            StopCoroutine(lightCoroutine);
        }

        settingUpLight();
        gammaChange = (maxGamma - profile.bloom.settings.bloom.threshold) / 60;
        intensityChange = (profile.bloom.settings.bloom.intensity - minIntensity) / 60;
        lightCoroutine = StartCoroutine(lightInScreenCoroutine());
    }

    public void lightDownObjects()
    {
        lightDownObjects(1f);
    }

    public void lightDownObjects(float delayTime)
    {
        // Touch is blocked before anything is dimmed; delayTime reaches only the player markers.
        touchManager.touchRestricted = true;
        foreach (GameObject planet in GameObject.FindGameObjectsWithTag("planet"))
        {
            planet.GetComponent<lightDownScript>().LightDown();
        }

        foreach (GameObject lineRenderer in GameObject.FindGameObjectsWithTag("lineRenderer"))
        {
            lineRenderer.GetComponent<lightDownScript>().LightDown();
        }

        foreach (GameObject identify in GameObject.FindGameObjectsWithTag("identifyPlayer"))
        {
            identify.GetComponent<playerDestroyDirectionScript>().DefeatedDestroy(delayTime);
        }

        Camera.main.GetComponent<indicateCapturePercent>().ResetGraph();
    }



    IEnumerator lightOutScreenCoroutine()
    {
        while (profile.bloom.settings.bloom.intensity < maxIntensity)
        {
            var bloomSetting = profile.bloom.settings;
            bloomSetting.bloom.intensity += intensityChange;
            bloomSetting.bloom.threshold -= gammaChange;
            profile.bloom.settings = bloomSetting;
            yield return null;
        }

        // Cleared before the pause and reload, so a fade started during the pause does not stop
        // this one.
        lightCoroutine = null;

        lightCalculateScript.endTurn = null;
        lightCalculateScript.nextTurn = null;

        yield return new WaitForSeconds(0.25f);

        // Reloads whichever scene is active instead of a named one.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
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

        lightCoroutine = null;
        GameObject.Find("stageNameText").GetComponent<stageNameAnimation>().CallStartAnimation();
        GameObject.Find("reset").GetComponent<resetGameButton>().isBloomEnd = true;
    }
}
