/*
 * Colors a stage button and draws lines to its predecessor stages from the static unlock flags in
 * stageManagerScript. For every button, stageManagerScript.updateStatus calls UpdateStatus in
 * normal mode or hardModeIsUnlock in hard mode. prevStageIds holds up to five one-based
 * predecessor ids, and -1 marks an unused slot.
 */
using UnityEngine;

public class stageLockUnlockScript: MonoBehaviour
{
    public int[] prevStageIds = new int[]{ -1,-1,-1,-1,-1 };

    public void UpdateStatus()
    {
        // An unlocked first stage is only recolored, and no links are drawn for it.
        if (GetComponent<stageButtonScript>().buttonId == 1 && stageManagerScript.stageUnlockStatus[0])
        {
            GetComponent<stageButtonScript>().prevStageUnlocked();
            return;
        }

        Color color = new Color();
        // For each unlocked predecessor the button is recolored through prevStageUnlocked and the
        // link is drawn orange, while a locked predecessor gives a grey link.
        for (int i = 0; i < prevStageIds.Length; i++)
        {
            if (prevStageIds[i] != -1)
            {
                if (stageManagerScript.stageUnlockStatus[prevStageIds[i] - 1] == true)
                {
                    GetComponent<stageButtonScript>().prevStageUnlocked();
                    color = new Color(1f, 0.6413f, 0);
                }
                else
                {
                    color = new Color(0.4f, 0.4f, 0.4f);
                }

                // The lookup returns null if no button has that id; such a predecessor gets no link.
                GameObject prevStage = Camera.main.GetComponent<stageManagerScript>().GetStageButtonObjectById(prevStageIds[i]);

                if (prevStage != null)
                {
                    // The line starts at this object's origin and ends at the world offset to the
                    // predecessor, so it is drawn on this button.
                    drawManager.drawLine(0.15f, Vector3.zero, prevStage.transform.position - this.transform.position, color, gameObject, false);
                }
            }
        }
    }

    public void hardModeIsUnlock()
    {
        // Button 1 is red when its hard stage is unlocked and white otherwise.
        if (GetComponent<stageButtonScript>().buttonId == 1)
        {
            if (stageManagerScript.stageHardUnlockStatus[0])
            {
                gameObject.GetComponent<MeshRenderer>().material.SetColor("_EmissionColor", new Color(1f, 0f, 0));
            }
            else
            {
                gameObject.GetComponent<MeshRenderer>().material.SetColor("_EmissionColor", new Color(1f, 1f, 1f));
            }
            return;
        }

        // Other buttons are grey when locked in normal mode, red when unlocked in hard mode and
        // white otherwise.
        if (stageManagerScript.stageUnlockStatus[GetComponent<stageButtonScript>().buttonId - 1] == true)
        {
            if (stageManagerScript.stageHardUnlockStatus[GetComponent<stageButtonScript>().buttonId - 1] == true)
            {
                gameObject.GetComponent<MeshRenderer>().material.SetColor("_EmissionColor", new Color(1f, 0f, 0));
            }
            else
            {
                gameObject.GetComponent<MeshRenderer>().material.SetColor("_EmissionColor", new Color(1f, 1f, 1f));
            }
        }
        else
        {
            gameObject.GetComponent<MeshRenderer>().material.SetColor("_EmissionColor", new Color(0.4f, 0.4f, 0.4f));
        }

        Color color = new Color();
        for (int i = 0; i < prevStageIds.Length; i++)
        {
            if (prevStageIds[i] != -1)
            {
                // In hard mode every link takes its color from this button's own hard flag and not
                // from the predecessor's.
                if (stageManagerScript.stageHardUnlockStatus[GetComponent<stageButtonScript>().buttonId - 1] == true)
                {
                    color = new Color(1f, 0f, 0);
                }
                else
                {
                    color = new Color(0.4f, 0.4f, 0.4f);
                }

                GameObject prevStage = Camera.main.GetComponent<stageManagerScript>().GetStageButtonObjectById(prevStageIds[i]);

                if (prevStage != null)
                {
                    drawManager.drawLine(0.15f, Vector3.zero, prevStage.transform.position - this.transform.position, color, gameObject, false);
                }
            }
        }
    }
}
