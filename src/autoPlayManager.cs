/*
 * Holds the static state of an automatic test run: win and lose counts for the current enemy
 * position, both star positions in screen pixels, a win percentage per enemy position, and the
 * planet layout. CreateNewMap scatters random planets and LoadMap rebuilds the stored layout.
 * ChangeMapSeek turns the counts into a percentage, and ResetGame writes results to disk before a
 * new map.
 */
using System.IO;
using UnityEngine;
using System;

public class autoPlayManager : MonoBehaviour {
	public static int winCount = 0;
	public static int loseCount = 0;
	public static Vector3 starPosition = Vector3.zero;
	public static Vector3 enemyStarPosition = Vector3.zero;
	/// <summary>
	/// One slot per enemy position; ChangeMapSeek fills at most these 121.
	/// </summary>
	public static float[] mapPercent = new float[121];
	public static int mapSeek = 0;
	public GameObject planet;
	public static Vector3[] mapLocation;

	public static void AddWinCount(){
		winCount++;
		lightCalculateScript.RoomReset();
	}

	public static void AddLoseCount(){
		loseCount++;
		lightCalculateScript.RoomReset();
	}

	public static void ChangeMapSeek(){
		if(mapSeek < mapPercent.Length){
			// Win share in percent, e.g. 3 wins and 1 loss give 75; if every game since the last
			// call was a draw, both counts are 0 and the result is NaN.
			mapPercent[mapSeek] = winCount * 100f / (winCount + loseCount);
			winCount = 0;
			loseCount = 0;
			mapSeek++;
		}
	}

	/// <summary>
	/// SaveData runs before CreateNewMap so the saved planet positions belong to the finished map;
	/// mapPercent is not cleared, and the next sweep overwrites it from slot 0.
	/// </summary>
	public static void ResetGame(){
		SaveData();
		CreateNewMap();
		winCount = 0;
		loseCount = 0;
		mapSeek = 0;
		lightCalculateScript.RoomReset();
	}

	public static void CreateNewMap(){
		GameObject[] planets = GameObject.FindGameObjectsWithTag("planet");
		foreach(GameObject planet in planets){
			Destroy(planet);
		}

		// Integer Range excludes its maximum, so a map has 10 to 29 planets.
		int planetLength = UnityEngine.Random.Range(10,30);
		mapLocation = new Vector3[planetLength];
		for(int i=0; i < planetLength; i++){
			Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector2(UnityEngine.Random.Range(0f,1920f),UnityEngine.Random.Range(0f,1080f)));
			// Static code cannot read the instance field, so the prefab is taken from a scene
			// object named autoPlayManager.
			GameObject planetGameObject = Instantiate(GameObject.Find("autoPlayManager").GetComponent<autoPlayManager>().planet, new Vector3(pos.x,pos.y,5f), Quaternion.identity); 
			mapLocation[i] = planetGameObject.transform.position;
		}
	}

	public static void LoadMap(){
		if(mapLocation == null){
			CreateNewMap();
			return;
		}
		for(int i = 0; i < mapLocation.Length; i++){
			GameObject planetGameObject = Instantiate(GameObject.Find("autoPlayManager").GetComponent<autoPlayManager>().planet, Vector3.zero, Quaternion.identity);
			planetGameObject.transform.position = mapLocation[i];
		}
	}

	public static void SaveData(){
		saveLoadManager.SaveMapData();
		//惑星の位置の読み込み
		GameObject[] planets = GameObject.FindGameObjectsWithTag("planet");
		Vector3[] planetLocations = new Vector3[planets.Length];
		for(int i = 0; i < planets.Length; i++){
			planetLocations[i] = planets[i].transform.position;
		}

		//保存データの作成
		saveData sdata = new saveData(winCount, loseCount, planetLocations);
		string json = JsonUtility.ToJson(sdata);

		//保存データの作成2
		saveDataDetail sDataDetail = new saveDataDetail(mapPercent);
		string json2 = JsonUtility.ToJson(sDataDetail);

		//ファイルに書き込み
		string randomNum = UnityEngine.Random.Range(0,2100000000).ToString();
		File.WriteAllText(Application.dataPath + "/" + randomNum + "(map for dev).txt", json);
		File.WriteAllText(Application.dataPath + "/" + randomNum + "(percent).txt", json2);
	}
}
