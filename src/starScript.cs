/*
 * Light source placed by the player: on the first nextTurn it offers its emission colour to every
 * unblocked node within 3 units, draws a growing line to each node that accepts, and emits a
 * particle burst. It subscribes in Start and unsubscribes inside CalcLighting, so it lights nodes
 * a single time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class starScript : MonoBehaviour
{
    public GameObject lightingLine;
    public GameObject particleLight;
    /// <summary>
    /// Cached from the material in Start and used for every offer and line colour.
    /// </summary>
    public Color myColor;

    // Use this for initialization
    void Start()
    {
        // Read once here; CreateParticles reads the material again instead of using this cache.
        myColor = GetComponent<MeshRenderer>().material.GetColor("_EmissionColor");
        lightCalculateScript.nextTurn += new lightCalculateScript.nextTurnDelegate(CalcLighting);
    }

    public Color GetEmissionColor()
    {
        return myColor;
    }

    public void CalcLighting()
    {
        Collider[] colliders = Physics.OverlapSphere(this.transform.position, 3.0f);
        foreach(Collider col in colliders)
        {
            Ray ray = new Ray(this.transform.position, col.transform.position - this.transform.position);
            RaycastHit rch;
            bool wallFlag = false; 
            // Only a wall as the first thing hit blocks the target.
            if (Physics.Raycast(ray, out rch))
            {
                if (rch.collider.tag == "wall")
                {
                    wallFlag = true;
                }
            }
            if(!wallFlag)
            {
                if(col.tag == "planet" || col.tag == "capturePoint" || col.tag == "switchNode" || col.tag == "onoffNode")
                {
                    GameObject line = Instantiate(lightingLine, this.transform.position, Quaternion.identity);
                    StartCoroutine(CreateLineAndAdjustingPositionCoroutine(line, col));
                }
            }
        }
        
        CreateParticles();
        lightCalculateScript.nextTurn -= new lightCalculateScript.nextTurnDelegate(CalcLighting);
    }
    public void CreateParticles()
    {
        GameObject pl = Instantiate(particleLight, this.transform.position, Quaternion.identity);
        pl.GetComponent<particleScript>().SetColor(GetComponent<MeshRenderer>().material.GetColor("_EmissionColor"));
    }

    IEnumerator CreateLineAndAdjustingPositionCoroutine(GameObject line, Collider col)
    {
        bool status = true;
        if (col.GetComponent<planetScript>() != null)
        {
            status = col.GetComponent<planetScript>().SetStatus(myColor, Vector3.Distance(this.transform.position, col.transform.position), line);
        }
        else if (col.GetComponent<onoffNodeScript>() != null)
        {
            status = col.GetComponent<onoffNodeScript>().SetStatus(myColor, Vector3.Distance(this.transform.position, col.transform.position), line);
        }
        else
        {
            // Colliders with neither script cannot take a colour, so their line is destroyed.
            status = false;
        }

        Vector3 directionVector = col.transform.position - this.transform.position;
        float count = 0;

        // A refused offer, from a locked node or one already held by a closer source, also
        // destroys the line.
        if(status)
        {
            while (true)
            {
                // Stops growing if the node later accepted a closer source and destroyed this
                // line.
                if (line != null)
                {
                    line.GetComponent<LineRenderer>().SetPosition(1, directionVector * count);
                    line.GetComponent<LineRenderer>().startColor = myColor;
                    line.GetComponent<LineRenderer>().endColor = myColor;
                    if (count < 1)
                    {
                        // Fixed step per frame rather than per second: the line reaches full
                        // length after 59 frames, since 59 × 0.017 ≈ 1.003.
                        count += 0.017f;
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
