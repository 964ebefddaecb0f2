using UnityEngine;

/// <summary>
/// A planet that circles its start point until the turn starts. While it moves it is marked
/// moving, so no guide lines go to or from it.
/// </summary>
public class circlePlanetScript : MonoBehaviour
{
    /// <summary>
    /// Static so SetCanMove reaches every circling planet; Start sets it back to true because
    /// statics outlive a scene reload.
    /// </summary>
    public static bool canMove = true;
    public float radius = 1f;
    /// <summary>
    /// Radians per second.
    /// </summary>
    public float speed = 1f;
    Vector3 centerPosition;
    float angle;

    void Awake()
    {
        // Marked here rather than in Start, so the guide lines drawn in the other nodes' Start
        // already leave it out.
        centerPosition = transform.position;
        GetComponent<planetScript>().SetIsMoving(true);
    }

    void Start()
    {
        canMove = true;
    }

    void Update()
    {
        if (canMove)
        {
            angle += speed * Time.deltaTime;
            transform.position = centerPosition + new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0) * radius;
        }
    }

    /// <summary>
    /// With false, every circling planet stops where it is, is marked not moving and draws its
    /// guide lines.
    /// </summary>
    public static void SetCanMove(bool _canMove)
    {
        canMove = _canMove;
        if (!canMove)
        {
            foreach (circlePlanetScript circlePlanet in FindObjectsOfType<circlePlanetScript>())
            {
                circlePlanet.GetComponent<planetScript>().SetIsMoving(false);
                circlePlanet.GetComponent<drawBaseLineScript>().DrawBaseLine();
            }
        }
    }
}
