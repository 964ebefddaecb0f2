/*
 * Base behaviour of a capturable node that takes the colour of the nearest light source reaching
 * it and passes the light on. A source offers its colour through SetStatus; the first accepted
 * offer subscribes the node to lightCalculateScript's nextTurn and endTurn, and closer offers
 * replace it until endTurn locks it in. On nextTurn, CalcLighting offers this node's colour to
 * every unblocked node within 3 units and animates the connecting lines; on endTurn,
 * EndTurnFlagOut shows the colour and reports it to indicateCapturePercent. Each handler
 * unsubscribes itself after running once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class planetScript : MonoBehaviour
{
    /// <summary>
    /// Cleared by EndTurnFlagOut; once false the node refuses every offer.
    /// </summary>
    protected bool colorFlag = true;
    /// <summary>
    /// Distance of the current winning source; the large start value lets any real first offer win.
    /// </summary>
    protected float distance = 1000000;
    public GameObject lightingLine;
    protected Color myColor;
    /// <summary>
    /// Line drawn by the source currently holding this node; destroyed when a closer source takes
    /// over or on reset.
    /// </summary>
    protected GameObject parentLine = null;
    protected bool isMoving;
    public GameObject particleLight;
    /// <summary>
    /// Guards the turn subscriptions so repeated offers do not add the handlers more than once.
    /// </summary>
    protected bool flagDelegateOnce = true;

    public void ResetValues()
    {
        GetComponent<MeshRenderer>().material.SetColor("_EmissionColor", new Color(1, 1, 1));
        colorFlag = true;
        distance = 1000000;
        if (parentLine != null)
        {
            Destroy(parentLine);
        }
        parentLine = null;
        flagDelegateOnce = true;
    }

    public bool GetIsMoving()
    {
        return isMoving;
    }
    public void SetIsMoving(bool _isMoving)
    {
        isMoving = _isMoving;
    }

    public virtual bool SetStatus(Color col, float dis, GameObject lineObject)
    {
        // Example: an offer at 2.5 is taken; a later one at 1.8 replaces it and destroys the 2.5
        // line; one at 2.0 is then refused.
        if (colorFlag && dis < distance)
        {
            myColor = col;
            if (flagDelegateOnce)
            {
                lightCalculateScript.nextTurn += new lightCalculateScript.nextTurnDelegate(CalcLighting);
                lightCalculateScript.endTurn += new lightCalculateScript.nextTurnDelegate(EndTurnFlagOut);
                flagDelegateOnce = false;
            }
            distance = dis;
            if (parentLine != null)
            {
                Destroy(parentLine);
                parentLine = null;
            }
            parentLine = lineObject;
            // True tells the caller to animate its line; false makes it destroy the line.
            return true;
        }
        return false;
    }
    public virtual void EndTurnFlagOut()
    {
        GetComponent<MeshRenderer>().material.SetColor("_EmissionColor", myColor);
        if (this.tag == "planet" || this.tag == "switchNode" || this.tag == "onoffNode")
        {
            Camera.main.GetComponent<indicateCapturePercent>().CalcCapturePoint(myColor);
        }
        else if (this.tag == "capturePoint")
        {
            Camera.main.GetComponent<indicateCapturePercent>().CalcCapturePointsPoint(myColor);
        }
        colorFlag = false;
        // Removing a new delegate for the same method and instance unsubscribes the one added in
        // SetStatus.
        lightCalculateScript.endTurn -= new lightCalculateScript.nextTurnDelegate(EndTurnFlagOut);
    }

    public void CalcLighting()
    {
        Collider[] colliders = Physics.OverlapSphere(this.transform.position, 3.0f);
        foreach (Collider col in colliders)
        {
            Ray ray = new Ray(this.transform.position, col.transform.position - this.transform.position);
            RaycastHit rch;
            bool wallFlag = false;
            // A target counts as blocked only if the first thing the ray hits is tagged wall.
            if (Physics.Raycast(ray, out rch))
            {
                if(rch.collider.tag == "wall")
                {
                    wallFlag = true;
                }
            }
            if (!wallFlag)
            {
                if (col.tag == "planet" || col.tag == "capturePoint" || col.tag == "switchNode" || col.tag == "onoffNode")
                {
                    GameObject line = Instantiate(lightingLine, this.transform.position, Quaternion.identity);
                    StartCoroutine(CreateLineAndAdjustingPositionCoroutine(line, col));
                }
            }
        }
        GameObject pl = Instantiate(particleLight, this.transform.position, Quaternion.identity);
        pl.GetComponent<particleScript>().SetColor(GetComponent<MeshRenderer>().material.GetColor("_EmissionColor"));
        // Unsubscribing here makes each node spread its light on one turn only.
        lightCalculateScript.nextTurn -= new lightCalculateScript.nextTurnDelegate(CalcLighting);
    }

    IEnumerator CreateLineAndAdjustingPositionCoroutine(GameObject line, Collider col)
    {
        bool status = false;
        if (col.GetComponent<planetScript>() != null)
        {
            status = col.GetComponent<planetScript>().SetStatus(myColor, Vector3.Distance(this.transform.position, col.transform.position), line);
        }
        else if (col.GetComponent<onoffNodeScript>() != null)
        {
            status = col.GetComponent<onoffNodeScript>().SetStatus(myColor, Vector3.Distance(this.transform.position, col.transform.position), line);
        }

        Vector3 directionVector = col.transform.position - this.transform.position;
        float count = 0;

        if(status)
        {
            while (true)
            {
                if (line != null)
                {
                    line.GetComponent<LineRenderer>().SetPosition(1, directionVector * count);
                    line.GetComponent<LineRenderer>().startColor = myColor;
                    line.GetComponent<LineRenderer>().endColor = myColor;
                    if (count < 1)
                    {
                        // Grows the line from nothing to full length over about one second of
                        // frame time; the loop also ends if a closer source has destroyed the
                        // line.
                        count += Time.deltaTime;
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    break;
                }
                yield return null;
            }
        }
        else
        {
            Destroy(line);
        }
        yield return null;
    }
}
