/*
 * Plain holders whose public fields JsonUtility writes in autoPlayManager.SaveData: counts with
 * planet positions, and the per-position win percentages.
 */
using UnityEngine;

public class saveData{
	public int winCount;
	public int loseCount;
	public Vector3[] planetLocations;
	public saveData(int _winCount, int _loseCount, Vector3[] _planetLocations){
		winCount = _winCount;
		loseCount = _loseCount;
		planetLocations = _planetLocations;
	}
}

public class saveDataDetail{
	public float[] mapPercent;
	public saveDataDetail(float[] _mapPercent){
		mapPercent = _mapPercent;
	}
}
