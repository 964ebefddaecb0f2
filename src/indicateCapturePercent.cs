/*
 * Tracks how many nodes each star colour has captured and shows it as on-screen percentages plus
 * one stacked horizontal bar. StartSetup runs once before play: it builds one entry per distinct
 * star emission colour across index-aligned lists and counts every capturable node as the
 * denominator. Nodes report their final colour through CalcCapturePoint or CalcCapturePointsPoint.
 * Update redraws labels, bars and capture-point markers from those counts each frame,
 * GetVictoryOrLose judges the result from them, and ResetGraph removes the labels and zeroes the
 * counts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class indicateCapturePercent : MonoBehaviour
{
    public GameObject uiTextObject;
    public GameObject captureGraph;
    public GameObject capturePointIndicator;
    /// <summary>
    /// Distinct star emission colours; a colour's index here is also its index in
    /// colorsCapturePoint, indicateTexts and captureGraphs.
    /// </summary>
    public List<Color> starsColor;
    public List<int> colorsCapturePoint;
    public List<Text> indicateTexts;
    public List<GameObject> capturePointIndicators;
    public List<Color> capturePointsColor;
    public List<GameObject> captureGraphs;
    /// <summary>
    /// Denominator for every percentage: all nodes tagged planet, capturePoint, switchNode or
    /// onoffNode at setup.
    /// </summary>
    public int planetCount;
    bool isSetUp;

    public void StartSetup()
    {
        starsColor = new List<Color>();
        colorsCapturePoint = new List<int>();
        indicateTexts = new List<Text>();
        capturePointsColor = new List<Color>();
        captureGraphs = new List<GameObject>();
        planetCount = GameObject.FindGameObjectsWithTag("planet").Length;
        planetCount += GameObject.FindGameObjectsWithTag("capturePoint").Length;
        planetCount += GameObject.FindGameObjectsWithTag("switchNode").Length;
        planetCount += GameObject.FindGameObjectsWithTag("onoffNode").Length;
        GameObject[] stars = GameObject.FindGameObjectsWithTag("star");
        foreach(GameObject star in stars)
        {
            // Stars sharing a colour collapse into one entry, so they feed one counter and one
            // bar.
            if(!starsColor.Contains(star.GetComponent<MeshRenderer>().material.GetColor("_EmissionColor")))
            {
                starsColor.Add(star.GetComponent<MeshRenderer>().material.GetColor("_EmissionColor"));
                colorsCapturePoint.Add(0);
                GameObject uiTextO = Instantiate(uiTextObject, Vector3.zero, Quaternion.identity);
                uiTextO.transform.SetParent(GameObject.Find("Canvas").transform);
                // Labels stack downward 60 pixels apart, starting 30 below the top of a 1080-high
                // screen; the second colour sits at y = 1080 - 30 - 60 = 990.
                uiTextO.transform.position = new Vector2(50, 1080 - 30 - 60 * indicateTexts.Count);
                uiTextO.GetComponent<Text>().color = star.GetComponent<MeshRenderer>().material.GetColor("_EmissionColor");
                uiTextO.transform.localScale = new Vector2(1, 1);
                indicateTexts.Add(uiTextO.GetComponent<Text>());

                GameObject captureGraphO = Instantiate(captureGraph, Vector3.zero, Quaternion.identity);
                captureGraphO.transform.SetParent(GameObject.Find("Canvas").transform);
                captureGraphO.transform.localPosition = new Vector2(-960, -540);
                // Bars start with zero width at the canvas's bottom-left corner and grow in
                // Update.
                captureGraphO.transform.localScale = new Vector2(0, 1);
                captureGraphO.GetComponent<Image>().color = star.GetComponent<MeshRenderer>().material.GetColor("_EmissionColor");
                captureGraphs.Add(captureGraphO);
            }
        }
        // One marker per capture point, stacked 70 pixels apart up the right side of the screen
        // and 100 pixels in from the edge, then moved 5 units along z.
        for (int i = 0; i < GameObject.FindGameObjectsWithTag("capturePoint").Length; i++)
        {
            float w = Screen.width - 100;
            float h = 100 + 70*i;
            GameObject cpI = Instantiate(capturePointIndicator, Camera.main.ScreenToWorldPoint(new Vector2(w, h)), Quaternion.Euler(new Vector3(270, 0, 0)));
            cpI.transform.position += new Vector3(0, 0, 5);
            capturePointIndicators.Add(cpI);
        }
        isSetUp = true;
    }

    public void CalcCapturePoint(Color planetColor)
    {
        // The colour is looked up among the recorded star colours by equality, so it has to be one
        // StartSetup saw.
        colorsCapturePoint[starsColor.IndexOf(planetColor)]++;
    }

    public void CalcCapturePointsPoint(Color _capturePointsColor)
    {
        // Capture points also keep their colour in report order, which Update uses to tint the
        // marker at the same index.
        capturePointsColor.Add(_capturePointsColor);
        colorsCapturePoint[starsColor.IndexOf(_capturePointsColor)]++; 
    }
    public List<int> GetColorsCapturePoint()
    {
        return colorsCapturePoint;
    }

    public bool GetVictoryOrLose()
    {
        Color playerColor = new Color();
        foreach(GameObject star in GameObject.FindGameObjectsWithTag("star"))
        {
            if(star.transform.parent.tag == "identifyPlayer")
            {
                playerColor = star.GetComponent<MeshRenderer>().material.GetColor("_EmissionColor");
                break;
            }
        }

        int victoryOrLoseIndex = starsColor.IndexOf(playerColor);
        // The player loses with no captures and wins only with strictly more than every other
        // colour: counts [5, 5] lose, [5, 4] win.
        if(victoryOrLoseIndex == -1 || colorsCapturePoint[victoryOrLoseIndex] == 0)
        {
            return false;
        }
        bool victoryFlag = true;
        for (int i = 0; i<colorsCapturePoint.Count; i++)
        {
            if (i != victoryOrLoseIndex && colorsCapturePoint[i]>= colorsCapturePoint[victoryOrLoseIndex])
            {
                victoryFlag = false;
                break;
            }
        }
        return victoryFlag;
    }

    // Update is called once per frame
    void Update()
    {
        if(isSetUp)
        {
            for (int i = 0; i < indicateTexts.Count; i++)
            {
                if(indicateTexts[i] != null)
                {
                    // Integer maths keeps one decimal place: 3 of 7 nodes gives 3000 / 7 = 428,
                    // then 42.8%.
                    indicateTexts[i].text =  (colorsCapturePoint[i] * 1000 / planetCount / 10f).ToString() + "%";
                }
            }
            for(int i = 0; i<capturePointsColor.Count; i++)
            {
                capturePointIndicators[i].GetComponent<MeshRenderer>().material.SetColor("_EmissionColor", capturePointsColor[i]);
            }
            float switchXPos = 0;
            for(int i = 0; i<captureGraphs.Count; i++)
            {
                float nowX = switchXPos;
                captureGraphs[i].transform.localPosition = new Vector2(switchXPos - 960, -540);
                // Each frame closes a tenth of the gap between the bar's width and its share of
                // planetCount, so bars ease toward their target instead of jumping.
                captureGraphs[i].transform.localScale += new Vector3((float)colorsCapturePoint[i] / planetCount - captureGraphs[i].transform.localScale.x, 0, 0) / 10;
                // Bars are laid end to end across the 1920-wide canvas, each starting where the
                // previous one ends.
                switchXPos += captureGraphs[i].transform.localScale.x * 1920;
                if (indicateTexts[i] != null)
                {
                    // Centres the label under its bar, which spans nowX - 960 to switchXPos - 960
                    // in canvas units.
                    indicateTexts[i].transform.localPosition = new Vector2((nowX + switchXPos - 1920) / 2, -570);
                }
            }
        }
    }
    public void ResetGraph()
    {
        for(int i = 0; i<indicateTexts.Count; i++)
        {
            // Entries are nulled rather than removed so indices stay aligned with the counts;
            // Update skips null labels while the bars shrink back toward zero.
            Destroy(indicateTexts[i].gameObject);
            indicateTexts[i] = null;
        }
        for(int i = 0; i<colorsCapturePoint.Count; i++)
        {
            colorsCapturePoint[i] = 0;
        }
    }
}
