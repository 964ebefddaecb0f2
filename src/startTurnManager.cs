using UnityEngine;

public class startTurnManager : MonoBehaviour
{
    void Update()
    {
        // Starts a turn from the keyboard with the same steps as the start button, but without the
        // readiness check or setting isGameStarted.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Camera.main.GetComponent<indicateCapturePercent>().StartSetup();
            StartCoroutine(Camera.main.GetComponent<touchManager>().oneRoutineCoroutine());
            drawManager.clearDraw();
            circlePlanetScript.SetCanMove(false);
        }
    }
}
