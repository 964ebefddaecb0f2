using UnityEngine;

public class startTurnManager : MonoBehaviour
{
    void Update()
    {
        // Starts a turn from the keyboard with the same steps as the start button, but without the
        // readiness check; isGameStarted blocks a second start.
        if (Input.GetKeyDown(KeyCode.Space) && !startTheGameButton.isGameStarted)
        {
            Camera.main.GetComponent<indicateCapturePercent>().StartSetup();
            StartCoroutine(Camera.main.GetComponent<touchManager>().oneRoutineCoroutine());
            drawManager.clearDraw();
            circlePlanetScript.SetCanMove(false);
            startTheGameButton.isGameStarted = true;
        }
    }
}
