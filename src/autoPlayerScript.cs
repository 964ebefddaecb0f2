/*
 * Runs the automatic play loop: each round loads the map, places a player star and an enemy star
 * at the screen positions held in autoPlayManager, runs turns until the capture totals settle and
 * records a win, loss or draw. Because StartSetup is subscribed to lightCalculateScript.newGame,
 * each firing of that event begins another round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class autoPlayerScript : MonoBehaviour {
	public GameObject star;
	public GameObject enemyStar;
	// Use this for initialization
	void Start () {
		StartSetup();
		lightCalculateScript.newGame += StartSetup;
	}
	
	private void StartSetup(){
		autoPlayManager.LoadMap();
		oneRoutine();
	}

	private void oneRoutine(){
		Vector3 pos = Camera.main.ScreenToWorldPoint(autoPlayManager.starPosition);
		Vector3 enemyPos = Camera.main.ScreenToWorldPoint(autoPlayManager.enemyStarPosition);
		Instantiate(star, new Vector3(pos.x,pos.y,5f), Quaternion.identity);
		Instantiate(enemyStar, new Vector3(enemyPos.x,enemyPos.y,5f), Quaternion.identity);
		Camera.main.GetComponent<indicateCapturePercent>().StartSetup();

		StartCoroutine(oneRoutineCoroutine());

		// The star sweeps x from 0 to 1920 in steps of 192, then wraps to 0 while y steps by 108
		// up to 1080: 11 by 11 points. After its last point the enemy advances the same way, and
		// after the enemy's last point ResetGame starts a new map.
		if(autoPlayManager.starPosition.x < 1920){
			autoPlayManager.starPosition += new Vector3(192f,0f,0f);
		}else{
			autoPlayManager.starPosition = new Vector3(0f, autoPlayManager.starPosition.y, autoPlayManager.starPosition.z);
			if(autoPlayManager.starPosition.y < 1080){
				autoPlayManager.starPosition += new Vector3(0f,108f,0f);
			}else{
				autoPlayManager.ChangeMapSeek();
				autoPlayManager.starPosition = new Vector3(0f,0f,0f);
				if(autoPlayManager.enemyStarPosition.x < 1920){
					autoPlayManager.enemyStarPosition += new Vector3(192f,0f,0f);
				}else{
					autoPlayManager.enemyStarPosition = new Vector3(0f, autoPlayManager.enemyStarPosition.y, autoPlayManager.enemyStarPosition.z);
					if(autoPlayManager.enemyStarPosition.y < 1080){
						autoPlayManager.enemyStarPosition += new Vector3(0f,108f,0f);
					}else{
						autoPlayManager.enemyStarPosition = new Vector3(0f,0f,0f);
						autoPlayManager.starPosition = new Vector3(0f,0f,0f);
						autoPlayManager.ResetGame();
					}
				}
			}
		}
		
	}

	private IEnumerator oneRoutineCoroutine(){
		// Waits one frame before reading capture points.
		yield return null;
		int previousCapturePoint = -1;
		int loopCount = 0;
		List<int> colorPoint;
		while(true){
			colorPoint = Camera.main.GetComponent<indicateCapturePercent>().GetColorsCapturePoint();
			int sumCapturePoint = 0;
			lightCalculateScript.CallNextTurn();
			for(int i = 0; i < colorPoint.Count; i++){
				sumCapturePoint += colorPoint[i];
			}
			// All turns run within one frame; the loop ends when a nonzero total repeats the
			// previous one, or after 101 readings.
			if(sumCapturePoint == previousCapturePoint && sumCapturePoint != 0) {
				break;
			}else {
				previousCapturePoint = sumCapturePoint;
			}
			loopCount++;
			if(loopCount > 100){
				break;
			}
		}

		// More points at index 1 count as a win, fewer as a loss; a tie only resets the room.
		if(colorPoint[1] > colorPoint[0]){
			autoPlayManager.AddWinCount();
		}else if(colorPoint[1] < colorPoint[0]){
			autoPlayManager.AddLoseCount();
		}else{
			lightCalculateScript.RoomReset();
		}
	}
}
