/*
 * Drives the settings screen. It shows the static vibration, low-performance and volume settings
 * on their buttons and sliders, writes each change back to those statics and saves through
 * saveGame. A button's colour shows its state: white for on, grey for off. On Start it also scales
 * the active GameObjects down to zero and tweens each back to a size chosen by its name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class settingManager : MonoBehaviour
{
    /// <summary>
    /// These are static so other scenes can read them; the toggles and sliders here change them.
    /// </summary>
    public static bool isVibrate = true;
    public static bool isLowPerformanceMode;
    public GameObject lowButton;
    public GameObject vibrateButton;
    public GameObject bgmSlider;
    public GameObject fxSlider;

    public static float volume = 1.0f;
    public static float AFXVolume = 1.0f;

    // Start is called before the first frame update
    void Start()
    {
        if (isLowPerformanceMode)
        {
            lowButton.GetComponent<Image>().color = Color.white;
        }
        else
        {
            lowButton.GetComponent<Image>().color = Color.grey;
        }

        if (isVibrate)
        {
            vibrateButton.GetComponent<Image>().color = Color.white;
        }
        else
        {
            vibrateButton.GetComponent<Image>().color = Color.grey;
        }

        // The sliders are set before their listeners are added, so loading the stored values does
        // not trigger a save.
        bgmSlider.GetComponent<Slider>().normalizedValue = volume;
        fxSlider.GetComponent<Slider>().normalizedValue = AFXVolume;

        bgmSlider.GetComponent<Slider>().onValueChanged.AddListener(delegate { volumeSlideChange(); });
        fxSlider.GetComponent<Slider>().onValueChanged.AddListener(delegate { afxVolumeSlideChange(); });

        // Each active GameObject found, including any kept across scene loads, grows back from
        // zero over one second; slider bodies and handles get their own target scales.
        foreach (GameObject animatedObject in FindObjectsOfType<GameObject>())
        {
            animatedObject.transform.localScale = new Vector2(0f, 0f);
            if (animatedObject.name == "MusicSlider" || animatedObject.name == "EffectSlider")
            {
                animatedObject.transform.DOScale(new Vector3(0.5f, 1.0f, 1f), 1).SetEase(Ease.OutQuart);
            }
            else if (animatedObject.name == "Handle")
            {
                animatedObject.transform.DOScale(new Vector3(8f, 2f, 1f), 1).SetEase(Ease.OutQuart);
            }
            else
            {
                animatedObject.transform.DOScale(new Vector3(1f, 1f, 1f), 1).SetEase(Ease.OutQuart);
            }
        }
    }

    public void volumeSlideChange()
    {
        volume = bgmSlider.GetComponent<Slider>().normalizedValue;
        saveGame.SaveSettings();
    }

    public void afxVolumeSlideChange()
    {
        AFXVolume = fxSlider.GetComponent<Slider>().normalizedValue;
        saveGame.SaveSettings();
    }

    /// <summary>
    /// The signature fits an event-trigger callback; the event data is not used.
    /// </summary>
    public void changeLowPerformanceButton(BaseEventData ev)
    {
        isLowPerformanceMode = !isLowPerformanceMode;
        if (isLowPerformanceMode)
        {
            lowButton.GetComponent<Image>().color = Color.white;
        }
        else
        {
            lowButton.GetComponent<Image>().color = Color.grey;
        }
        saveGame.SaveSettings();
    }

    public void changeVibrateButton(BaseEventData ev)
    {
        isVibrate = !isVibrate;
        if (isVibrate)
        {
            vibrateButton.GetComponent<Image>().color = Color.white;
        }
        else
        {
            vibrateButton.GetComponent<Image>().color = Color.grey;
        }
        saveGame.SaveSettings();
    }
}
