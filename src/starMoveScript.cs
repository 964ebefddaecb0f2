/*
 * Moves a freshly placed star with the pointer until release, keeping it at least 3 units from any
 * non-player star. On release it either removes the star, if its first child's
 * collisionTriggerDetector reports an overlap, or draws grey preview lines to every reachable node
 * within 3 units. After release the star stays where it was dropped.
 */
using UnityEngine;

public class starMoveScript : MonoBehaviour
{
    /// <summary>
    /// Once true the star stops following the pointer for good.
    /// </summary>
    bool isTouchedReleased;
    public GameObject baseLine;
    /// <summary>
    /// Makes the release check and preview lines run a single time.
    /// </summary>
    bool onceBaseLine = true;
    // Use this for initialization
    void Start()
    {
        isTouchedReleased = false;
    }

    // Update is called once per frame
    void Update()
    {
        // A touch ends without a mouse release, so the star is also dropped once no pointer is
        // down; otherwise it would follow screen point (0, 0).
        if (Input.GetMouseButtonUp(0) || (Input.touchCount == 0 && !Input.GetMouseButton(0)))
        {
            if (onceBaseLine)
            {
                Color lineColor = new Color(0.3f, 0.3f, 0.3f);
                if (transform.GetChild(0).GetComponent<collisionTriggerDetector>().GetIsTriggered())
                {
                    // The child's starScript subscribed CalcLighting in Start, so that handler is
                    // removed before the star is destroyed.
                    lightCalculateScript.nextTurn -= new lightCalculateScript.nextTurnDelegate(transform.GetChild(0).GetComponent<starScript>().CalcLighting);
                    Destroy(this.gameObject);
                    return;
                }
                Collider[] colliders = Physics.OverlapSphere(this.transform.position, 3.0f);
                foreach (Collider col in colliders)
                {
                    Ray ray = new Ray(this.transform.position, col.transform.position - this.transform.position);
                    RaycastHit rch;
                    bool wallFlag = false;
                    if (Physics.Raycast(ray, out rch))
                    {
                        if (rch.collider.tag == "wall")
                        {
                            wallFlag = true;
                        }
                    }
                    if (!wallFlag)
                    {
                        // Same reach, wall test and tags as a star's CalcLighting, so the grey
                        // lines preview the nodes this star's light can reach.
                        if (col.tag == "planet" || col.tag == "capturePoint" || col.tag == "onoffNode" || col.tag == "switchNode")
                        {
                            planetScript ps = col.GetComponent<planetScript>();
                            if (ps != null)
                            {
                                // Moving nodes get no preview line; nodes without planetScript
                                // always get one.
                                if (!ps.GetIsMoving())
                                {
                                    GameObject baseLineObject = Instantiate(baseLine, this.transform.position, Quaternion.identity);
                                    baseLineObject.GetComponent<LineRenderer>().SetPosition(1, col.transform.position - this.transform.position + new Vector3(0, 0, 1));
                                    baseLineObject.GetComponent<LineRenderer>().startColor = lineColor;
                                    baseLineObject.GetComponent<LineRenderer>().endColor = lineColor;
                                }
                            }
                            else
                            {
                                GameObject baseLineObject = Instantiate(baseLine, this.transform.position, Quaternion.identity);
                                baseLineObject.GetComponent<LineRenderer>().SetPosition(1, col.transform.position - this.transform.position + new Vector3(0, 0, 1));
                                baseLineObject.GetComponent<LineRenderer>().startColor = lineColor;
                                baseLineObject.GetComponent<LineRenderer>().endColor = lineColor;
                            }
                        }
                    }
                }
                onceBaseLine = false;
            }
            isTouchedReleased = true;
        }
        if (!isTouchedReleased)
        {
            Vector2 v = new Vector2();
            if (Input.touchCount > 0)
            {
                // Touch 0 takes priority over the mouse.
                v = Input.GetTouch(0).position;
            }
            else if (Input.GetMouseButton(0))
            {
                v = Input.mousePosition;
            }
            v = Camera.main.ScreenToWorldPoint(v);
            // Stars sit on the z = 5 plane, where touchManager also spawns them.
            Vector3 vec = new Vector3(v.x, v.y, 5);
            Collider[] colliders = Physics.OverlapSphere(vec, 3.0f);
            foreach (Collider col in colliders)
            {
                if (col.tag == "star" && col.transform.parent.tag != "identifyPlayer")
                {
                    // Pushes the star out to exactly 3 units from an overlapping non-player star
                    // along the same direction: a pointer 1 unit right of that star puts this one
                    // 3 units right. Overlapping stars are handled in turn, so a later push can
                    // move the star back toward an earlier one.
                    vec = col.transform.position + Vector3.Normalize(vec - col.transform.position) * 3;
                }
            }
            this.transform.position = vec;
        }
    }
}
