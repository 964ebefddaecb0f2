/*
 * Shows the current stage's name as a short banner. Start hides the text and collapses the two
 * child bars. CallStartAnimation sets the name and runs the show-then-hide sequence. The names
 * live in a static array sized by stageManagerScript.stageCount and filled by setUpNames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class stageNameAnimation : MonoBehaviour
{
    /// <summary>
    /// This is static, so setUpNames fills it once and any scene can read it; setUpNames writes
    /// indexes 0 to 40, so stageCount must be at least 41.
    /// </summary>
    public static string[] names = new string[stageManagerScript.stageCount];

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Text>().color = new Color(1, 1, 1, 0);
        for(int i=0; i<transform.childCount; i++)
        {
            transform.GetChild(i).localScale = new Vector2(0, 1);   
        }
    }

    public void CallStartAnimation()
    {
        // Stage numbers start at 1, so stage 1 reads names[0].
        GetComponent<Text>().text = names[saveLoadManager.loadingStageNumber-1];
        StartCoroutine(startAnimation());
    }

    IEnumerator startAnimation()
    {
        yield return new WaitForSeconds(0.1f);
        transform.GetChild(0).DOScaleX(1.5f, 0.5f).SetEase(Ease.OutQuart);
        transform.GetChild(1).DOScaleX(1f, 0.5f);

        // Waits about as long as the bars' 0.5-second scale-in, minus one frame; then i/29 takes
        // the alpha from 0 to exactly 1 over 30 frames.
        yield return new WaitForSeconds(0.5f - Time.deltaTime);

        for (int i = 0; i < 30; i++)
        {
            GetComponent<Text>().color = new Color(1, 1, 1, i / 29f);
            yield return null;
        }

        yield return new WaitForSeconds(1f);

        // After one second fully visible, the bars collapse and the text fades out over another 30
        // frames.
        transform.GetChild(0).DOScaleX(0f, 0.5f).SetEase(Ease.OutQuart);
        transform.GetChild(1).DOScaleX(0f, 0.5f);

        for (int i = 0; i < 30; i++)
        {
            GetComponent<Text>().color = new Color(1, 1, 1, 1 - (i / 29f));
            yield return null;
        }
    }

    public static void setUpNames()
    {
        names[0] = "징검다리";
        names[1] = "입 구";
        names[2] = "삼각형의 중심";
        names[3] = "외나무 다리";
        names[4] = "게자리";
        names[5] = "고물자리";
        names[6] = "까마귀자리";
        names[7] = "나선은하";
        names[8] = "단절";
        names[9] = "고니자리";
        names[10] = "고래자리";
        names[11] = "공작자리";
        names[12] = "궁수자리";
        names[13] = "궤도";
        names[14] = "그물자리";
        names[15] = "극락조자리";
        names[16] = "기린자리";
        names[17] = "날치자리";

        names[18] = "";
        names[19] = "";
        names[20] = "";
        names[21] = "";
        names[22] = "";
        names[23] = "";
        names[24] = "";
        names[25] = "";
        names[26] = "";
        names[27] = "";
        names[28] = "";
        names[29] = "";
        names[30] = "";
        names[31] = "";
        names[32] = "";
        names[33] = "";
        names[34] = "";
        names[35] = "";
        names[36] = "";
        names[37] = "";
        names[38] = "";
        names[39] = "";
        names[40] = "";
    }
}
