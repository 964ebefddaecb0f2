using UnityEngine;

/// <summary>
/// Runs the turns of the spread. Stars and nodes subscribe to nextTurn to spread their light and
/// nodes to endTurn to fix their colour; each subscriber removes itself once it has run, so both
/// are null when nothing spreads any more.
/// </summary>
public class lightCalculateScript : MonoBehaviour
{
    public delegate void nextTurnDelegate();
    public static nextTurnDelegate nextTurn;
    public static nextTurnDelegate endTurn;
    /// <summary>
    /// Raised by RoomReset, so the auto player can set up its next round.
    /// </summary>
    public static nextTurnDelegate newGame;

    /// <summary>
    /// The nodes reached last turn fix their colour and are counted, then every source due to
    /// spread spreads one hop.
    /// </summary>
    public static void CallNextTurn()
    {
        if (endTurn != null)
        {
            endTurn();
        }
        if (nextTurn != null)
        {
            nextTurn();
        }
    }

    /// <summary>
    /// Clears the turn, removes the stars, nodes and lines of the round, then raises newGame.
    /// </summary>
    public static void RoomReset()
    {
        nextTurn = null;
        endTurn = null;
        foreach (GameObject star in GameObject.FindGameObjectsWithTag("star"))
        {
            Destroy(star.transform.parent.gameObject);
        }
        foreach (GameObject planet in GameObject.FindGameObjectsWithTag("planet"))
        {
            Destroy(planet);
        }
        foreach (GameObject line in GameObject.FindGameObjectsWithTag("lineRenderer"))
        {
            Destroy(line);
        }
        if (newGame != null)
        {
            newGame();
        }
    }
}
