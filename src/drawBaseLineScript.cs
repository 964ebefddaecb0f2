/*
 * Draws grey guide lines from this object to targets within radius 3 whose straight path is not
 * blocked by a wall. Start runs once when the object appears and draws nothing if this object's
 * own planetScript reports it is moving; DrawBaseLine can be called later and also links to
 * objects tagged star. In both, a target with a planetScript gets a line only while it is not
 * moving.
 */
using UnityEngine;

//このスクリプトは星とガイド線の構成モデルに付いています。
public class drawBaseLineScript : MonoBehaviour {
	public GameObject baseLine;

	// Use this for initialization
	void Start () {
		Color lineColor = new Color(0.3f,0.3f,0.3f);
		//以下はガイド線を描く処理
		Collider[] hitColliders = Physics.OverlapSphere(transform.position, 3f);
		foreach(Collider collider in hitColliders){
			// Checked per collider, but the result does not depend on the collider, so when this
			// object is moving the loop ends at once and no lines are drawn.
			if(GetComponent<planetScript>() != null && GetComponent<planetScript>().GetIsMoving()){
				break;
			}
			//自分自身は参照しない
			if(collider.gameObject == this.gameObject){
				continue;
			}
			//壁があれば弾く
			Ray ray = new Ray(transform.position, collider.transform.position - transform.position);
			RaycastHit hit;
			bool isWalled = false;
			// Only the first thing the ray hits counts: a wall blocks the line, while any other
			// hit, including the target itself, lets it through.
			if(Physics.Raycast(ray, out hit)){
				if(hit.collider.tag == "wall"){
					isWalled = true;
				}
			}
			if(!isWalled){//星には惑星系とデブリには星に付けられるガイドラインは表示されない
				if(collider.tag == "planet" || collider.tag == "capturePoint" || collider.tag == "switchNode" || collider.tag == "onoffNode"){
					planetScript hitPlanetScript = collider.GetComponent<planetScript>();
					if(hitPlanetScript != null){
						if(!hitPlanetScript.GetIsMoving()){
							GameObject baseLineObject = Instantiate(baseLine, transform.position, Quaternion.identity);
							// Point 1 is the offset from this object to the target, pushed 1 unit
							// along z; e.g. a target 2 units to the right gives (2, 0, 1).
							baseLineObject.GetComponent<LineRenderer>().SetPosition(1,collider.transform.position - transform.position + new Vector3(0,0,1));
							baseLineObject.GetComponent<LineRenderer>().startColor = lineColor;
							baseLineObject.GetComponent<LineRenderer>().endColor = lineColor;
						}
					}else{
						// A target without planetScript gets the same line with no moving check.
						GameObject baseLineObject = Instantiate(baseLine, transform.position, Quaternion.identity);
						baseLineObject.GetComponent<LineRenderer>().SetPosition(1,collider.transform.position - transform.position + new Vector3(0,0,1));
						baseLineObject.GetComponent<LineRenderer>().startColor = lineColor;
						baseLineObject.GetComponent<LineRenderer>().endColor = lineColor;
					}		
				}
			}
		}
	}
	public void DrawBaseLine(){
		Color lineColor = new Color(0.3f,0.3f,0.3f);
		//以下はガイド線を描く処理
		Collider[] hitColliders = Physics.OverlapSphere(transform.position, 3f);
		foreach(Collider collider in hitColliders){
			//自分自身は参照しない
			if(collider.gameObject == this.gameObject){
				continue;
			}
			//壁があれば弾く
			Ray ray = new Ray(transform.position, collider.transform.position - transform.position);
			RaycastHit hit;
			bool isWalled = false;
			if(Physics.Raycast(ray, out hit)){
				if(hit.collider.tag == "wall"){
					isWalled = true;
				}
			}
			if(!isWalled){
				if(collider.tag == "star" || collider.tag == "planet" || collider.tag == "capturePoint" || collider.tag == "onoffNode" || collider.tag == "switchNode"){//星には惑星系とデブリ星にガイドラインは表示しない
					planetScript hitPlanetScript = collider.GetComponent<planetScript>();
					if(hitPlanetScript != null){
						if(!hitPlanetScript.GetIsMoving()){
							GameObject baseLineObject = Instantiate(baseLine, transform.position, Quaternion.identity);
							baseLineObject.GetComponent<LineRenderer>().SetPosition(1,collider.transform.position - transform.position + new Vector3(0,0,1));
							baseLineObject.GetComponent<LineRenderer>().startColor = lineColor;
							baseLineObject.GetComponent<LineRenderer>().endColor = lineColor;
						}
					}else{
						GameObject baseLineObject = Instantiate(baseLine, transform.position, Quaternion.identity);
						baseLineObject.GetComponent<LineRenderer>().SetPosition(1,collider.transform.position - transform.position + new Vector3(0,0,1));
						baseLineObject.GetComponent<LineRenderer>().startColor = lineColor;
						baseLineObject.GetComponent<LineRenderer>().endColor = lineColor;
					}		
				}
			}
		}
	}
}
