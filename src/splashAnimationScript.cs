/*
 * Splash screen that loads saved data and settings on Awake. It then tints two dots from white to
 * their colours and fades to the stage scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class splashAnimationScript : MonoBehaviour
{
    float t;

    public GameObject fadeOut;
    float alpha;
    public GameObject[] dots = new GameObject[2];

    private void Awake()
    {
        saveGame.LoadData();
        saveGame.LoadSetting();
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 v1 = Vector3.Lerp(new Vector3(1f, 1f, 1f), new Vector3(0.0f, 1f, 0.8758f), t);
        Vector3 v2 = Vector3.Lerp(new Vector3(1f, 1f, 1f), new Vector3(1f, 0.6413f, 0f), t);

        dots[0].GetComponent<Image>().color = new Color(v1.x, v1.y, v1.z);
        dots[1].GetComponent<Image>().color = new Color(v2.x, v2.y, v2.z);

        // t gains half a unit per second, so the tint ends at 2 seconds and the fade starts after
        // 3; the scene loads when alpha reaches 1, about one second later.
        t+=Time.deltaTime/2f;

        if (t > 1.5f)
        {
            fadeOut.GetComponent<Image>().color = new Color(0.18f, 0.192f, 0.184f, alpha);
            alpha += Time.deltaTime;

            if (alpha >= 1f)
            {
                SceneManager.LoadScene("stageScene");
            }
        }
    }
}
