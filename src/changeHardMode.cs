/*
 * Toggles the static hard-mode flag on click, tints this button's Image and the StagenameText
 * label red for hard mode or white for normal, then has the camera's stageManagerScript refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class changeHardMode : MonoBehaviour
{
    public void modeChangeClicked(BaseEventData ev)
    {
        stageManagerScript.isHardMode = !stageManagerScript.isHardMode;
        if (stageManagerScript.isHardMode)
        {
            this.GetComponent<Image>().color = new Color(1, 0, 0);
            GameObject.Find("StagenameText").GetComponent<Text>().color = new Color(1, 0, 0);
        }
        else
        {
            this.GetComponent<Image>().color = new Color(1, 1, 1);
            GameObject.Find("StagenameText").GetComponent<Text>().color = new Color(1, 1, 1);
        }
        // Runs after the flag flips, so updateStatus sees the new mode.
        Camera.main.GetComponent<stageManagerScript>().updateStatus();
    }
}
