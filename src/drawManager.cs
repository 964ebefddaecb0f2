/*
 * Static helpers spawn the drawObject prefab and let its drawScript shape a LineRenderer into a
 * circle, ellipse, diamond, line or triangle. The short overloads fill in defaults and pass down
 * to one full overload per shape, which instantiates at the parent's position, draws, and records
 * the object in lineRenderObjectList. Awake must run first in a level, as it loads the prefab
 * every helper instantiates and empties the list. clearDraw destroys the recorded shapes marked
 * for in-game removal and keeps the rest.
 */
using System.Collections.Generic;
using UnityEngine;

public class drawManager : MonoBehaviour {
	/// <summary>
	/// Null until Awake loads it.
	/// </summary>
	public static GameObject drawObject;
	/// <summary>
	/// Every shape created here, whether it survives clearDraw or not; clearDraw and
	/// destroyDrawObject remove entries.
	/// </summary>
	public static List<GameObject> lineRenderObjectList = new List<GameObject>();
	
	void Awake () {
		//プレハブはレベル開始時にロードする
		drawObject = Resources.Load("Prefab/drawObject") as GameObject;
		lineRenderObjectList.Clear();
	}

	public static GameObject drawCircle (int _seg, float rad, GameObject parent){
		// Defaults: line width 0.1, white at both ends, and isDestroy true through the next
		// overloads.
		return drawCircle(_seg, rad, 0.1f, new Color(1, 1, 1, 1), new Color(1, 1, 1), parent);
	}
	public static GameObject drawCircle(int _seg, float rad, float width, GameObject parent){
		return drawCircle(_seg, rad, width, new Color(1, 1, 1, 1), new Color(1, 1, 1), parent);
	}

	public static GameObject drawCircle(int _seg, float rad, float width, Color col, GameObject parent){
		return drawCircle(_seg, rad, width, col, col, parent);
	}

	public static GameObject drawCircle(int _seg, float rad, float width, Color startCol, Color endCol, GameObject parent){
		return drawCircle(_seg, rad, width, startCol, endCol, parent, true);
	}

	public static GameObject drawCircle(int _seg, float rad, float width, Color startCol, Color endCol,  GameObject parent, bool isDestroy){
		GameObject drawCircleObject = Instantiate(drawObject, parent.transform.position, Quaternion.identity);
		// drawScript.Start has not run yet at this point, so drawScript fetches its LineRenderer
		// itself.
		drawCircleObject.GetComponent<drawScript>().drawCircle(_seg, rad, width, startCol, endCol, isDestroy);
		// Parented after drawing, so the circle follows the parent from now on; its points are
		// local, so it stays centred where the parent is.
		drawCircleObject.transform.SetParent(parent.transform);
		lineRenderObjectList.Add(drawCircleObject);
		return drawCircleObject;
	}

	public static GameObject drawEllipse (int _seg, float rad, float divSin, float divCos, GameObject parent){
		return drawEllipse(_seg, rad, 0.1f, divSin, divCos, new Color(1, 1, 1, 1), new Color(1, 1, 1), parent);
	}
	public static GameObject drawEllipse(int _seg, float rad, float width, float divSin, float divCos, GameObject parent){
		return drawEllipse(_seg, rad, width, divSin, divCos, new Color(1, 1, 1, 1), new Color(1, 1, 1), parent);
	}

	public static GameObject drawEllipse(int _seg, float rad, float width, float divSin, float divCos, Color col, GameObject parent){
		return drawEllipse(_seg, rad, width, divSin, divCos, col, col, parent);
	}

	public static GameObject drawEllipse(int _seg, float rad, float width, float divSin, float divCos, Color startCol, Color endCol, GameObject parent){
		return drawEllipse(_seg, rad, width, divSin, divCos, startCol, endCol, parent, true);
	}

	public static GameObject drawEllipse(int _seg, float rad, float width, float divSin, float divCos, Color startCol, Color endCol, GameObject parent, bool isDestroy){
		GameObject drawEllipseObject = Instantiate(drawObject, parent.transform.position, Quaternion.identity);
		drawEllipseObject.GetComponent<drawScript>().drawEllipse(_seg, rad, width, divSin, divCos, startCol, endCol, isDestroy);
		drawEllipseObject.transform.SetParent(parent.transform);
		// Shifted 10 units further along z than the parent after parenting.
		drawEllipseObject.transform.position += new Vector3(0,0,10);
		lineRenderObjectList.Add(drawEllipseObject);
		return drawEllipseObject;
	}

	public static GameObject drawDiamond (float width, float horizon, float vertical, Color col, GameObject parent){
		return drawDiamond(width, horizon, vertical, col, col, parent, true);
	}

	public static GameObject drawDiamond (float width, float horizon, float vertical, Color startCol, Color endCol, GameObject parent){
		return drawDiamond(width, horizon, vertical, startCol, endCol, parent, true);
	}

	public static GameObject drawDiamond (float width, float horizon, float vertical, Color startCol, Color endCol, GameObject parent, bool isDestroy){
		// Diamonds and triangles are spawned 5 units lower on z than the parent.
		GameObject drawDiamondObject = Instantiate(drawObject, parent.transform.position - new Vector3(0, 0, 5), Quaternion.identity);
		drawDiamondObject.GetComponent<drawScript>().drawDiamond(width, horizon, vertical, startCol, endCol, isDestroy);
		drawDiamondObject.transform.SetParent(parent.transform);
		lineRenderObjectList.Add(drawDiamondObject);
		return drawDiamondObject;
	}

	public static GameObject drawLine (float width, Vector3 pos1, Vector3 pos2, Color col, GameObject parent, bool isDestroy){
		return drawLine(width, pos1, pos2, col, col, parent, isDestroy);
	}

	public static GameObject drawLine (float width, Vector3 pos1, Vector3 pos2, Color startCol, Color endCol, GameObject parent, bool isDestroy){
		GameObject drawLineObject = Instantiate(drawObject, parent.transform.position, Quaternion.identity);
		// Lines and triangles are not parented, so they stay where they were spawned when the
		// parent moves.
		drawLineObject.GetComponent<drawScript>().drawLine(width, pos1, pos2, startCol, endCol, isDestroy);
		lineRenderObjectList.Add(drawLineObject);
		return drawLineObject;
	}

	public static GameObject drawTriangle (float width, float lineLength, Color col, GameObject parent, bool isDestroy){
		return drawTriangle(width, lineLength, col, col, parent, isDestroy);
	}

	public static GameObject drawTriangle (float width, float lineLength, Color startCol, Color endCol, GameObject parent, bool isDestroy){
		GameObject drawTriangleObject = Instantiate(drawObject, parent.transform.position - new Vector3(0, 0, 5), Quaternion.identity);
		drawTriangleObject.GetComponent<drawScript>().drawTriangle(width, lineLength, startCol, endCol, isDestroy);
		lineRenderObjectList.Add(drawTriangleObject);
		return drawTriangleObject;
	}

	/// <summary>
	/// Removes the shape from the record before destroying it, so clearDraw never meets it.
	/// </summary>
	public static void destroyDrawObject(GameObject draw){
		lineRenderObjectList.Remove(draw);
		Destroy(draw);
	}

	public static void clearDraw(){
		// Shapes destroyed with their parent are dropped first, as they can no longer be read.
		lineRenderObjectList.RemoveAll(todel => todel == null);
		// Destruction goes through a copy, because removing from the list that foreach is
		// enumerating throws InvalidOperationException.
		List<GameObject> removeLineObjectList = new List<GameObject>(lineRenderObjectList);
		foreach(GameObject todel in lineRenderObjectList){
			if(todel.GetComponent<drawScript>().destroyInGame){
				removeLineObjectList.Remove(todel);
				Destroy(todel);
			}
		}
		// Now holds only shapes drawn with isDestroy false, which survive every clearDraw.
		lineRenderObjectList = removeLineObjectList;
	}
}
