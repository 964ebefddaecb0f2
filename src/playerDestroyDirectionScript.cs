using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// On the player's star (its parent, tagged identifyPlayer): removes it after a defeat and
/// restarts the stage.
/// </summary>
public class playerDestroyDirectionScript : MonoBehaviour
{
    public void DefeatedDestroy(float delayTime)
    {
        StartCoroutine(DefeatedDestroyCoroutine(delayTime));
    }

    IEnumerator DefeatedDestroyCoroutine(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        Destroy(gameObject);
        // Statics outlive the reload, so the turn is cleared first; the stage comes back without
        // the bright fade-in.
        lightCalculateScript.nextTurn = null;
        lightCalculateScript.endTurn = null;
        SceneChangeMotionInGame.noChangeMotion = true;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
