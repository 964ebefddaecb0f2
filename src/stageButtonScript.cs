/*
 * Lets the player pick a stage on the stage map by tap or click, and enter it by tapping the
 * selected stage a second time. Each frame, Update decides whether this button may react, then
 * runs the touch path and the mouse path, which mirror each other. The first tap on the button
 * selects it: it starts the wave coroutine, asks stageCameraMove to zoom to it and shows its name.
 * A second tap stores buttonId in saveLoadManager.loadingStageNumber and starts the screen fade.
 * Tapping elsewhere deselects it, and isSelected, visualFX and waves are shared by selection,
 * StopUXWave and createUXWave.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class stageButtonScript: MonoBehaviour
{
    /// <summary>
    /// True from selection until deselection; it decides whether the next tap on this button enters
    /// the stage or only selects it.
    /// </summary>
    bool isSelected = false;
    /// <summary>
    /// Handle of the running createUXWave coroutine, so StopUXWave can stop it; null when no wave
    /// animation runs.
    /// </summary>
    Coroutine visualFX;

    /// <summary>
    /// Set to true by prevStageUnlocked.
    /// </summary>
    public bool prevUnlocked = false;

    /// <summary>
    /// The four circle objects drawn by createUXWave. StopUXWave destroys them and nulls each slot,
    /// and the coroutine ends when it finds a null slot.
    /// </summary>
    private GameObject[] waves = new GameObject[4];

    /// <summary>
    /// Pointer position at press time, compared on release to tell a tap from a camera drag.
    /// </summary>
    private Vector2 originPointerPosition;

    /// <summary>
    /// One-based stage id; unlock flags and stage names are read at index buttonId - 1, and button
    /// 1 is always active.
    /// </summary>
    public int buttonId = 1;

    /// <summary>
    /// The first button is lit white at load because it never depends on a predecessor.
    /// </summary>
    void Awake()
    {
        if (buttonId == 1){  // first button
            gameObject.GetComponent<MeshRenderer>().material.SetColor("_EmissionColor", Color.white);}
    }
    
    // Update is called once per frame
    void Update()
    {
        if (buttonId == 1){  // first button
            touchProcess();
            mouseProcess();}
        else if (stageManagerScript.isHardMode)
        {
            // In hard mode the button reacts only if its own stage is unlocked in normal mode.
            if (stageManagerScript.stageUnlockStatus[buttonId - 1] == true)
            {
                touchProcess();
                mouseProcess();
            }
        }
        else
        {
            // In normal mode index buttonId - 2 is the previous stage's flag; for example, button
            // 5 reads stageUnlockStatus[3], the flag of stage 4.
            if (stageManagerScript.stageUnlockStatus[buttonId - 2] == true)
            {  // prev button is unlocked
                touchProcess();
                mouseProcess();}
        }
    }

    /// <summary>
    /// Reads only the first touch, and acts only on the frame that touch ends.
    /// </summary>
    void touchProcess()
    {
        if(Input.touchCount > 0)
        {
            // 처음 누른 위치 저장 (이동이 아닌 터치인지 판단)
            if (Input.GetTouch(0).phase == TouchPhase.Began)
                originPointerPosition = Input.GetTouch(0).position;

            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                // A finger that moved more than 10 pixels was dragging the camera, so the release
                // is ignored; a move of (6, 8) has magnitude exactly 10 and still counts as a tap.
                if ((Input.GetTouch(0).position - originPointerPosition).magnitude > 10)
                {
                    return;
                }

                // Only the nearest collider under the touch point decides what was tapped.
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit)){
                    if (hit.collider.gameObject == gameObject)
                    {
                        if (isSelected)
                        {
                            // stageCameraMove.Start reads this number when the map loads again and
                            // reselects the matching button.
                            saveLoadManager.loadingStageNumber = buttonId;
                            Camera.main.GetComponent<SceneChangeMotion>().lightOutScreen();

                            AFXManagerScript.AFXObject.GetComponent<AFXManagerScript>().touchSound2();

                        }
                        else if (Camera.main.GetComponent<stageCameraMove>().getIsMoving() == false)
                        {
                            // 선택

                            this.isSelected = true;

                            // The handle is kept so a later deselection can stop the animation.
                            visualFX = StartCoroutine(createUXWave());

                            Camera.main.GetComponent<stageCameraMove>().setCameraSelectedStageButton(transform.position);

                            // The label text comes from stageNameAnimation.names at buttonId - 1.
                            GameObject.Find("StagenameText").GetComponent<Text>().text = stageNameAnimation.names[buttonId - 1];

                            AFXManagerScript.AFXObject.GetComponent<AFXManagerScript>().touchSound();
                        }
                    }
                    else
                    {
                        // A hit that is not a stage button deselects and returns the camera. This
                        // happens only while the camera is still, so a tap during the zoom keeps
                        // the selection.
                        if (hit.collider.tag != "stageButton")
                        {
                            if (isSelected)
                            {
                                if (Camera.main.GetComponent<stageCameraMove>().getIsMoving() == false)
                                {
                                    StopUXWave();

                                    this.isSelected = false;

                                    // 시점 원상복귀
                                    Camera.main.GetComponent<stageCameraMove>().returnCameraPosition();

                                    AFXManagerScript.AFXObject.GetComponent<AFXManagerScript>().touchSound();
                                }
                            }
                        }
                        else
                        {
                            // Another stage button was hit, so this one only drops its selection
                            // and waves without moving the camera back. The other button's own
                            // handler decides whether it becomes selected.
                            if (isSelected)
                            {
                                this.isSelected = false;
                                StopUXWave();
                            }
                        }
                    }
                }
                else
                {
                    // A tap on empty space is treated like a tap on a non-button object.
                    if (isSelected)
                    {
                        if (Camera.main.GetComponent<stageCameraMove>().getIsMoving() == false)
                        {
                            StopUXWave();

                            this.isSelected = false;

                            // 시점 원상복귀
                            Camera.main.GetComponent<stageCameraMove>().returnCameraPosition();

                            AFXManagerScript.AFXObject.GetComponent<AFXManagerScript>().touchSound();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs only when no touch is present, so the touch path and the mouse path do not both react
    /// to the same press.
    /// </summary>
    void mouseProcess()
    {
        if (Input.touchCount == 0)
        {
            // 처음 누른 위치 저장 (이동이 아닌 터치인지 판단)
            if (Input.GetMouseButtonDown(0))
                originPointerPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

            if (Input.GetMouseButtonUp(0))
            {
                // The mouse uses a 20-pixel drag threshold, twice the touch value.
                if ((originPointerPosition - new Vector2(Input.mousePosition.x, Input.mousePosition.y)).magnitude > 20)
                {
                    return;
                }

                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.collider.gameObject == gameObject)
                    {
                        if (isSelected)
                        {
                            saveLoadManager.loadingStageNumber = buttonId;
                            Camera.main.GetComponent<SceneChangeMotion>().lightOutScreen();

                            AFXManagerScript.AFXObject.GetComponent<AFXManagerScript>().touchSound2();
                        }
                        else if(Camera.main.GetComponent<stageCameraMove>().getIsMoving() == false)
                        {
                            // 선택
                            this.isSelected = true;

                            visualFX = StartCoroutine(createUXWave());

                            Camera.main.GetComponent<stageCameraMove>().setCameraSelectedStageButton(transform.position);

                            GameObject.Find("StagenameText").GetComponent<Text>().text = stageNameAnimation.names[buttonId - 1];

                            AFXManagerScript.AFXObject.GetComponent<AFXManagerScript>().touchSound();
                        }
                    }
                    else
                    {
                        if (hit.collider.tag != "stageButton")
                        {
                            if (isSelected)
                            {
                                // Unlike the touch path, deselecting by clicking a non-button
                                // object plays no sound here, while deselecting by clicking
                                // another button does.
                                if (Camera.main.GetComponent<stageCameraMove>().getIsMoving() == false)
                                {
                                    StopUXWave();

                                    this.isSelected = false;

                                    // 시점 원상복귀
                                    Camera.main.GetComponent<stageCameraMove>().returnCameraPosition();
                                }
                            }
                        }
                        else
                        {
                            if (isSelected)
                            {
                                this.isSelected = false;
                                StopUXWave();

                                AFXManagerScript.AFXObject.GetComponent<AFXManagerScript>().touchSound();
                            }
                        }
                    }
                }
                else
                {
                    if (isSelected)
                    {
                        if (Camera.main.GetComponent<stageCameraMove>().getIsMoving() == false)
                        {
                            StopUXWave();

                            this.isSelected = false;

                            // 시점 원상복귀
                            Camera.main.GetComponent<stageCameraMove>().returnCameraPosition();

                            AFXManagerScript.AFXObject.GetComponent<AFXManagerScript>().touchSound();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Selects the button as a tap would, but plays no sound; stageCameraMove.Start calls it to
    /// restore the selection when the map is entered.
    /// </summary>
    public void setSelected()
    {
        this.isSelected = true;

        visualFX = StartCoroutine(createUXWave());

        Camera.main.GetComponent<stageCameraMove>().setCameraSelectedStageButton(transform.position);

        GameObject.Find("StagenameText").GetComponent<Text>().text = stageNameAnimation.names[buttonId - 1];
    }

    /// <summary>
    /// Orange emission means this stage is unlocked, and white means only a predecessor is
    /// unlocked; stageLockUnlockScript calls this for each unlocked predecessor.
    /// </summary>
    public void prevStageUnlocked() // change status
    {
        prevUnlocked = true;
        if (stageManagerScript.stageUnlockStatus[buttonId - 1])
        {
            gameObject.GetComponent<MeshRenderer>().material.SetColor("_EmissionColor", new Color(1f, 0.6413f, 0));
        }
        else
        {
            gameObject.GetComponent<MeshRenderer>().material.SetColor("_EmissionColor", new Color(1f, 1f, 1f));
        }
    }

    /// <summary>
    /// The array is checked through its first slot only. Each slot is then destroyed and nulled, so
    /// a coroutine that is still running would also stop at its next null check.
    /// </summary>
    private void StopUXWave()
    {
        if (waves[0] != null)
        {
            for (int i = 0; i < waves.Length; i++)
            {
                drawManager.destroyDrawObject(waves[i]);
                waves[i] = null;
            }
        }
        if (visualFX != null)
        {
            StopCoroutine(visualFX);
            visualFX = null;
        }
    }

    /// <summary>
    /// Makes four fresh circles and loops every second. Each loop tweens circle i (1 to 4) to scale
    /// 1 + 1/i while fading its alpha from 1 to 0, then snaps it back to scale 1. The targets are
    /// 2, 1.5, 1.33 and 1.25, so the rings spread at different sizes.
    /// </summary>
    private IEnumerator createUXWave()
    {
        waves = new GameObject[4];

        for (int i = 0; i < waves.Length; i++)
        {
            waves[i] = drawManager.drawCircle(30, 0.6f, 0.05f, Color.white, this.gameObject);
        }

        bool breakFlag = false;
        while (true)
        {
            for (int i = 1; i <= waves.Length; i++)
            {
                // A null slot means the waves were destroyed, so tweening stops and the loop exits
                // after the wait.
                if (waves[i - 1] == null)
                {
                    breakFlag = true;
                    break;
                }

                waves[i - 1].transform.DOScale(new Vector3(1 + 1f / (i), 1 + 1f / (i)), 1f);

                Color2 color1 = new Color2(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 1f));
                Color2 color2 = new Color2(new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 0f));
                waves[i - 1].GetComponent<LineRenderer>().DOColor(color1, color2, 1f);
            }

            yield return new WaitForSeconds(1);

            for (int i = 0; i < waves.Length; i++)
            {
                if(waves[i] == null)
                {
                    breakFlag = true;
                    break;
                }

                // The Vector2 turns into a Vector3 with z set to 0, which matches the z of the
                // DOScale target.
                waves[i].transform.localScale = new Vector2(1f, 1f);
            }
            
            if(breakFlag)
            {
                break;
            }
        }
    }
}
