/*
 * Pans the stage-map camera by mouse or first-touch drag, keeps it sliding after release, and
 * zooms it to a selected stage button and back. Start colors the stage name red in hard mode,
 * pushes the camera 500 units back on z and then tweens it home. If
 * saveLoadManager.loadingStageNumber matches a button, Start zooms to that button instead, selects
 * it and resets the number to -1. isMoving blocks new zoom coroutines during a tween and is read
 * by stageButtonScript, and isZoomed lets a return happen only after a zoom-in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class stageCameraMove : MonoBehaviour
{
    /// <summary>
    /// Pointer position at press, so the pan is measured from the press and not added frame by
    /// frame.
    /// </summary>
    Vector3 prevMousePosition;
    Vector3 prevCameraPosition;
    /// <summary>
    /// Per-frame pan velocity in world units, used for the slide after release.
    /// </summary>
    Vector3 slip;

    bool touched = false;
    bool isMoving = false, isZoomed = false;

    /// <summary>
    /// Pixels of pointer travel per world unit of camera travel.
    /// </summary>
    float sensitivity = 70; //감도

    Vector3 prevFramePosition;

    // Start is called before the first frame update
    void Start()
    {
        if (stageManagerScript.isHardMode)
        {
            GameObject.Find("StagenameText").GetComponent<Text>().color = new Color(1f, 0f, 0f);
        }
        else
        {
            GameObject.Find("StagenameText").GetComponent<Text>().color = new Color(1f, 1f, 1f);
        }

        Vector3 originPosition = Camera.main.transform.position;

        Camera.main.transform.position -= new Vector3(0,0,500); // sign in motion

        if (saveLoadManager.loadingStageNumber != -1)
        {
            // 저장할 스테이지 번호가 있음

            foreach (GameObject go in GameObject.FindGameObjectsWithTag("stageButton")) // find stage button
            {
                if (go.GetComponent<stageButtonScript>().buttonId == saveLoadManager.loadingStageNumber)
                {
                    setCameraSelectedStageButton(go.transform.position);
                    saveLoadManager.loadingStageNumber = -1;

                    go.GetComponent<stageButtonScript>().setSelected();
                }
            }

            if (saveLoadManager.loadingStageNumber != -1)
            {
                // 못 찾았음
                Camera.main.transform.DOMove(originPosition, 1f).SetEase(Ease.InOutQuad);
            }
        }
        else
        {
            Camera.main.transform.DOMove(originPosition, 1f).SetEase(Ease.InOutQuad);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // 마우스 처리
        if (Input.GetMouseButtonDown(0))
        {
            prevCameraPosition = Camera.main.transform.position;
            prevMousePosition = Input.mousePosition;
            prevFramePosition = Input.mousePosition;
            touched = true;
        }

        if (Input.GetMouseButton(0))
        {
            // The camera offset equals the total pointer travel since the press divided by
            // sensitivity. A 140-pixel drag moves it 2 units.
            Vector3 front = prevCameraPosition + (prevMousePosition - Input.mousePosition) / sensitivity;
            // The mouse slide speed is the last frame's motion divided by sensitivity and then by
            // 3; for example, 30 pixels gives 30 / 70 / 3 ≈ 0.143 units, while touch skips the
            // division by 3.
            slip = (prevFramePosition - Input.mousePosition) / sensitivity / 3.0f;
            prevFramePosition = Input.mousePosition;
            // z is kept so panning never changes the zoom depth.
            Camera.main.transform.position = new Vector3(front.x, front.y, Camera.main.transform.position.z);
        }

        if (Input.GetMouseButtonUp(0))
        {
            touched = false;
        }

        // 터치 처리
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                prevCameraPosition = Camera.main.transform.position;
                prevMousePosition = Input.GetTouch(0).position;
                prevFramePosition = Input.GetTouch(0).position;
                touched = true;
            }

            // Touch pans on every frame a touch exists, including the Began frame, where the
            // offset is zero.
            Vector3 now = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0);
            Vector3 front = prevCameraPosition + (prevMousePosition - now) / sensitivity;
            slip = (prevFramePosition - now) / sensitivity;
            prevFramePosition = Input.GetTouch(0).position;
            Camera.main.transform.position = new Vector3(front.x, front.y, Camera.main.transform.position.z);

            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                touched = false;
            }
        }

        if (touched == false)
        {
            // After release the camera slides by slip and slip shrinks by a factor of 1.2 each
            // frame: 0.143, 0.119, 0.099, and so on until it is no more than 0.05.
            if (slip.magnitude > 0.05f)
            {
                Camera.main.transform.position += new Vector3(slip.x, slip.y, 0);
                slip /= 1.2f;
            }
        }
    }

    public void setCameraSelectedStageButton(Vector3 position)
    {
        // Calls made during a zoom tween are dropped.
        if (isMoving == false)
        {
            StartCoroutine(setCameraSelectedStageButtonCoroutine(position));
        }
    }

    public void returnCameraPosition()
    {
        // A return happens only after a zoom-in has finished and not during one.
        if (isMoving == false && isZoomed == true)
        {
            StartCoroutine(returnCameraPositionCoroutine());
        }
    }

    public bool getIsMoving()
    {
        return isMoving;
    }

    private IEnumerator setCameraSelectedStageButtonCoroutine(Vector3 position)
    {
        isMoving = true;
        isZoomed = true;

        // Moves this object's transform, which callers reach through Camera.main, to the button's
        // x and y at z -12 over 0.5 seconds.
        transform.DOMove(new Vector3(position.x, position.y, -12), 0.5f).SetEase(Ease.InOutQuad);

        // Waits a little past the 0.5-second tween before clearing isMoving, so new input does not
        // start while the tween is still running.
        yield return new WaitForSeconds(0.6f - Time.deltaTime);

        isMoving = false;
    }

    /// <summary>
    /// The z that returnCameraPositionCoroutine restores.
    /// </summary>
    private const float originZ = -17.4f; 

    private IEnumerator returnCameraPositionCoroutine()
    {
        // Puts back the map's default label text in place of the stage name.
        GameObject.Find("StagenameText").GetComponent<Text>().text = "제 1 우주";
        isMoving = true;

        transform.DOMove(new Vector3(transform.position.x, transform.position.y, originZ), 0.5f).SetEase(Ease.InOutQuad);

        yield return new WaitForSeconds(0.6f - Time.deltaTime);

        isMoving = false;
        isZoomed = false;
    }
}
