/*
 * Keeps the first copy of this sound-effect object alive across scene loads and destroys later
 * copies, while syncing its AudioSource volume to settingManager.AFXVolume each frame; touchSound,
 * touchSound2 and touchSound3 spawn the prefabs in AFXs slots 0, 1 and 2.
 */
using UnityEngine;

public class AFXManagerScript : MonoBehaviour {
	public static GameObject AFXObject = null;
	public GameObject[] AFXs = new GameObject[3];
	void Start () {
		stageNameAnimation.setUpNames();

		//最初に立ち上がったときにはGameObjectを保存、以降は削除
		if(AFXObject == null){
			AFXObject = this.gameObject;
			DontDestroyOnLoad(this.gameObject);
		}else {
			Destroy(this.gameObject);
		}
		
	}
		
	void Update () {
		if(settingManager.AFXVolume != GetComponent<AudioSource>().volume){
			GetComponent<AudioSource>().volume = settingManager.AFXVolume;
		}
	}

	public void touchSound(){
		Instantiate(AFXs[0]);
	}

	public void touchSound2(){
		Instantiate(AFXs[1]);
	}

	public void touchSound3(){
		Instantiate(AFXs[2]);
	}
}
