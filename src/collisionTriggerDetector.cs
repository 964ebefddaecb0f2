using UnityEngine;

//このスクリプトは弾に付いています
public class collisionTriggerDetector : MonoBehaviour {
	private int wallsTouched;

	void OnTriggerEnter(Collider col){
		if(col.tag == "wall"){
			// Counted, so leaving one wall while still inside another keeps it set.
			wallsTouched++;
		}
	}
	
	void OnTriggerExit(Collider col){
		if(col.tag == "wall"){
			wallsTouched--;
		}
	}

	//外部で触られたときのみ用いる
	public bool GetIsTriggered() {
		return wallsTouched > 0;
	}
}
