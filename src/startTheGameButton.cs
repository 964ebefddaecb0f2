/*
 * Start button for a turn. It stays grey until the count of star-tagged objects minus one equals
 * touchManager.starCount, then turns white and sends rings pulsing around itself. A press then
 * sets up the capture display, starts touchManager's turn routine, clears drawings and stops the
 * circle planets from moving. It also sets the static isGameStarted, which blocks a second start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class startTheGameButton : MonoBehaviour
{
    public static bool isGameStarted = false;
    /// <summary>
    /// Makes sure the white highlight and the ring pulse start only once for this button.
    /// </summary>
    bool once = true;

    // Start is called before the first frame update
    public void Start()
    {
        isGameStarted = false;
        GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
    }

    private void Update()
    {
        if ((GameObject.FindGameObjectsWithTag("star").Length - 1) == touchManager.starCount && !isGameStarted && once)
        {
            StartCoroutine(createUXWave());
            GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f);
            once = false;
        }
    }

    public void startTheGame(BaseEventData ev)
    {
        if ((GameObject.FindGameObjectsWithTag("star").Length - 1) == touchManager.starCount && !isGameStarted)
        {
            Camera.main.GetComponent<indicateCapturePercent>().StartSetup();
            StartCoroutine(Camera.main.GetComponent<touchManager>().oneRoutineCoroutine());
            drawManager.clearDraw();
            circlePlanetScript.SetCanMove(false);
            isGameStarted = true;
        }
    }

    IEnumerator createUXWave()
    {
        GameObject[] waves = new GameObject[4];
        for (int i = 0; i < waves.Length; i++)
        {
            waves[i] = drawManager.drawCircle(30, 0.5f, 0.05f, Color.white, gameObject);
        }

        bool breakFlag = false;

        while (true)
        {
            // Ring i (1 to 4) grows toward 108+200/i over one second while fading out, e.g. to 308
            // for the first and 158 for the fourth; then every ring is reset to 108.
            for (int i = 1; i <= waves.Length; i++)
            {
                // The pulse stops as soon as any ring has been destroyed.
                if (waves[i - 1] == null)
                {
                    breakFlag = true;
                    break;
                }
                waves[i - 1].transform.DOScale(new Vector3(108 + 200f / i, 108 + 200f / i), 1);
                Color2 startColor = new Color2(new Color(1, 1, 1, 1), new Color(1, 1, 1, 1));
                Color2 endColor = new Color2(new Color(1, 1, 1, 0), new Color(1, 1, 1, 0));
                waves[i - 1].GetComponent<LineRenderer>().DOColor(startColor, endColor, 1);
            }

            yield return new WaitForSeconds(1f);

            for (int i = 0; i < waves.Length; i++)
            {
                if(waves[i] == null)
                {
                    breakFlag = true;
                    break;
                }
                waves[i].transform.localScale = new Vector2(108, 108);
            }

            if(breakFlag)
            {
                break;
            }
        }
    }
}
