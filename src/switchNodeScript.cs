/*
 * Node that behaves as a planetScript but draws a diamond in switchColor at Start and fires
 * switchEvent when its colour is locked in at the end of a turn.
 */
using UnityEngine;

public class switchNodeScript : planetScript
{
    public int switchId;
    public delegate void SwitchDelegate();
    public Color switchColor = Color.yellow;

    public SwitchDelegate switchEvent;

	// Use this for initialization
	void Start ()
    {
        drawManager.drawDiamond(0.05f, 0.5f, 1.0f, switchColor, switchColor, this.gameObject, false);
    }

    public void CallSwitchEvent()
    {
        if(switchEvent != null)
        {
            switchEvent();
        }
    }

    /// <summary>
    /// SetStatus subscribes EndTurnFlagOut as a virtual method, so endTurn reaches this override;
    /// switchEvent subscribers run before the node is recoloured and its capture is counted.
    /// </summary>
    public override void EndTurnFlagOut()
    {
        CallSwitchEvent();
        GetComponent<MeshRenderer>().material.SetColor("_EmissionColor", myColor);
        if (this.tag == "planet" || this.tag == "switchNode" || this.tag == "onoffNode")
        {
            Camera.main.GetComponent<indicateCapturePercent>().CalcCapturePoint(myColor);
        }
        else if(this.tag == "capturePoint")
        {
            Camera.main.GetComponent<indicateCapturePercent>().CalcCapturePointsPoint(myColor);
        }
        colorFlag = false;
        lightCalculateScript.endTurn -= new lightCalculateScript.nextTurnDelegate(EndTurnFlagOut);
    }
}
