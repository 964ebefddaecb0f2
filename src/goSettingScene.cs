/*
 * Plays a touch sound, then pulls the main camera 500 units back along z over one second with an
 * accelerating ease before loading SettingScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class goSettingScene : MonoBehaviour
{
    public void goSetting(BaseEventData ev)
    {
        AFXManagerScript.AFXObject.GetComponent<AFXManagerScript>().touchSound3();
        StartCoroutine(goSettingCoroutine());
    }
    IEnumerator goSettingCoroutine()
    {
        Camera.main.transform.DOMove(Camera.main.transform.position - new Vector3(0, 0, 500), 1.0f).SetEase(Ease.InQuart);
        // Matches the tween's duration, so the scene loads once the camera move has finished.
        yield return new WaitForSeconds(1.0f);
        SceneManager.LoadScene("SettingScene");
    }
}
