/*
 * Loads stageScene immediately when the bound event fires.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class goStageSceneButton : MonoBehaviour
{
    public void goStageScene(BaseEventData ev)
    {
        SceneManager.LoadScene("stageScene");
    }
}
