/*
 * Runs a stage: it loads the map, places stars where the player touches or clicks, and once the
 * last star is placed starts the game and drives the light-spread turns. oneRoutineCoroutine calls
 * lightCalculateScript.CallNextTurn once a second until the spread stops. It then judges the
 * result through indicateCapturePercent and either records the clear, saves and moves on, or plays
 * the lose effects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class touchManager : MonoBehaviour
{
    public GameObject star;
    /// <summary>
    /// Placing is allowed while at most this many tagged stars exist; the game starts when the
    /// count reaches starCount + 1.
    /// </summary>
    static public int starCount = 3;
    static public bool touchRestricted;

    // Use this for initialization
    void Start()
    {
        touchRestricted = false;
        // A stage left by Backspace or the back button leaves its nodes subscribed.
        lightCalculateScript.nextTurn = null;
        lightCalculateScript.endTurn = null;
        if (SceneManager.GetActiveScene().name != "makeMapScene")
        {
            // Every scene but makeMapScene loads the stage numbered loadingStageNumber.
            saveLoadManager.LoadMapData(saveLoadManager.loadingStageNumber);
        }
        
    }
    public System.Collections.IEnumerator oneRoutineCoroutine()
    {
        // Yields one frame so the star just instantiated has run Start and subscribed to nextTurn
        // before the first turn.
        yield return null;
        int previousCapturePoint = -1;
        int loopCount = 0;
        while (true)
        {
            List<int> colorPoint = Camera.main.GetComponent<indicateCapturePercent>().GetColorsCapturePoint();
            int thisFrameCapturePoint = 0;
            lightCalculateScript.CallNextTurn();
            for (int i = 0; i < colorPoint.Count; i++)
            {
                thisFrameCapturePoint += colorPoint[i];
            }
            // Stops when no node is waiting to spread or to lock its colour, when the total
            // capture count is non-zero and unchanged since the previous second, or after 101
            // turns.
            if (lightCalculateScript.endTurn == null && lightCalculateScript.nextTurn == null)
            {
                GameObject.Find("audioManager").GetComponent<soundFade>().SoundDown();
                break;
            }
            else if (thisFrameCapturePoint == previousCapturePoint && thisFrameCapturePoint != 0)
            {
                break;
            }
            else
            {
                previousCapturePoint = thisFrameCapturePoint;
            }
            loopCount++;
            if (loopCount > 100)
            {
                break;
            }
            yield return new WaitForSeconds(1);
        }
        // Clears isBloomEnd so the reset button stays inactive while the result plays out.
        GameObject.Find("reset").GetComponent<resetGameButton>().isBloomEnd = false;
        yield return new WaitForSeconds(1);
        if (Camera.main.GetComponent<indicateCapturePercent>().GetVictoryOrLose())
        {
            if (stageManagerScript.isHardMode)
            {
                // Stage numbers start at 1, so stage n's entry is index n - 1; clearing stage 3
                // sets index 2.
                stageManagerScript.stageHardUnlockStatus[saveLoadManager.loadingStageNumber - 1] = true;
            }
            else
            {
                stageManagerScript.stageUnlockStatus[saveLoadManager.loadingStageNumber - 1] = true;
            }
            if (stageManagerScript.isHardMode)
            {
                // Hard mode goes on only if the normal-mode entry that a win on the next stage
                // would set is already true; otherwise it returns to stage select.
                if (stageManagerScript.stageUnlockStatus[saveLoadManager.loadingStageNumber])
                {
                    saveLoadManager.loadingStageNumber++;
                }
                else
                {
                    SceneManager.LoadScene("stageScene");
                }
            }
            else
            {
                saveLoadManager.loadingStageNumber++;
            }
            saveGame.SaveData();
            Camera.main.GetComponent<SceneChangeMotionInGame>().lightOutScreen();
            AFXManagerScript.AFXObject.GetComponent<AFXManagerScript>().touchSound2();
        }
        else
        {
            Camera.main.GetComponent<SceneChangeMotionInGame>().lightDownObjects();
            AFXManagerScript.AFXObject.GetComponent<AFXManagerScript>().touchSound3();
            if (settingManager.isVibrate)
            {
                Handheld.Vibrate();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // 戻るボタンの処理
        if (Input.GetKeyDown(KeyCode.Backspace))
        {
            SceneManager.LoadScene("stageScene");
        }

        if (Input.GetMouseButtonDown(0))
        {
            // The mouse path only places stars; starting the game is handled in the touch path.
            if (GameObject.FindGameObjectsWithTag("star").Length <= starCount && !touchRestricted)
            {
                Vector3 preStarPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                //3.0fは星の大きさです
                Collider[] colliders = Physics.OverlapSphere(new Vector3(preStarPosition.x, preStarPosition.y, 5), 3.0f);
                foreach (Collider col in colliders)
                {
                    // A click within 3 units of a non-player star places nothing.
                    if (col.tag == "star" && col.transform.parent.tag != "identifyPlayer")
                    {
                        return;
                    }
                }

                Instantiate(star, new Vector3(preStarPosition.x, preStarPosition.y, 5), Quaternion.identity);
            }
        }
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            if(GameObject.FindGameObjectsWithTag("star").Length <= starCount && !touchRestricted)
            {
                Vector3 preStarPosition = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                //3.0fは星の大きさです
                Collider[] colliders = Physics.OverlapSphere(new Vector3(preStarPosition.x, preStarPosition.y, 5), 3.0f);
                foreach (Collider col in colliders)
                {
                    if (col.tag == "star" && col.transform.parent.tag != "identifyPlayer")
                    {
                        return;
                    }
                }

                Instantiate(star, new Vector3(preStarPosition.x, preStarPosition.y, 5), Quaternion.identity);

                // The new star is already counted here: with starCount 3, placing the fourth
                // tagged star starts the game.
                if (GameObject.FindGameObjectsWithTag("star").Length-1 == starCount)
                {
                    // After this star the count exceeds starCount, so no more stars can be placed.
                    Camera.main.GetComponent<indicateCapturePercent>().StartSetup();
                    StartCoroutine(oneRoutineCoroutine());
                    drawManager.clearDraw();
                    circlePlanetScript.SetCanMove(false);
                    startTheGameButton.isGameStarted = true;
                }
            }
            else
            {
                return;
            }
        }
    }
}
