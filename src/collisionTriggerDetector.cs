using UnityEngine;

//このスクリプトは弾に付いています
public class collisionTriggerDetector : MonoBehaviour {
	private bool isTriggered;

	void OnTriggerEnter(Collider col){
		if(col.tag == "wall"){
			// A single flag: leaving any wall clears it, even while still inside another.
			isTriggered = true;
		}
	}
	
	void OnTriggerExit(Collider col){
		if(col.tag == "wall"){
			isTriggered = false;
		}
	}

	//外部で触られたときのみ用いる
	public bool GetIsTriggered() {
		return isTriggered;
	}
}
