/*
 * Shapes this object's LineRenderer into closed circles, ellipses, diamonds and triangles, or an
 * open two-point line, with points in local space so the shape moves with the object.
 * destroyInGame records each call's isDestroy flag for drawManager.clearDraw.
 */
using UnityEngine;

public class drawScript : MonoBehaviour {
	private LineRenderer line;
	public bool destroyInGame = true;

	// Use this for initialization
	void Start () {
		if(GetComponent<LineRenderer>() == null){
			gameObject.AddComponent<LineRenderer>();
		}
		line = GetComponent<LineRenderer>();
	}

	/// <summary>
	/// The draw methods are called straight after Instantiate, before Start, so the LineRenderer is
	/// fetched here; Start adds one only if the object lacks it.
	/// </summary>
	private void CheckNullLineRenderer(){
		if(line == null){
			line = GetComponent<LineRenderer>();
		}
	}

	public void drawCircle(int _seg, float rad, float width, Color startCol, Color endCol, bool isDestroy){	
		CheckNullLineRenderer();
		line.positionCount = _seg;
		line.useWorldSpace = false;
		line.startWidth = width;
		line.endWidth = width;
		line.loop = true;
		//円のX座標、Y座標
		float circleXpos;
		float circleYpos;
		float theta = 0f;
		//指定した線分の数「_seg」分ループ処理を行う
		for (int i = 0; i < _seg; i++)
		{
			//指定した「rad」の大きさから、指定した「_seg」分の「theta」から配置する座標を計算する
			circleXpos = Mathf.Cos(Mathf.Deg2Rad * theta) * rad;
			circleYpos = Mathf.Sin(Mathf.Deg2Rad * theta) * rad;
			//線を引く始点を中心からの相対座標で指定する
			line.SetPosition(i, new Vector3(circleXpos, circleYpos, 0f));            
			// Even angle steps: _seg 4 and rad 2 give (2,0), (0,2), (-2,0), (0,-2), joined into a
			// loop; _seg 0 sets no points.
			theta += (360f / (_seg));
		}
		line.startColor = startCol;
		line.endColor = endCol;
		this.destroyInGame = isDestroy;
	}

	public void drawEllipse(int _seg, float rad, float width, float divSin, float divCos, Color startCol, Color endCol, bool isDestroy){	
		CheckNullLineRenderer();
		line.positionCount = _seg;
		line.useWorldSpace = false;
		line.startWidth = width;
		line.endWidth = width;
		line.loop = true;
		//円のX座標、Y座標
		float circleXpos;
		float circleYpos;
		float theta = 0f;
		//指定した線分の数「_seg」分ループ処理を行う
		for (int i = 0; i < _seg; i++)
		{
			//指定した「rad」の大きさから、指定した「_seg」分の「theta」から配置する座標を計算する
			circleXpos = Mathf.Cos(Mathf.Deg2Rad * theta) * rad / divCos;
			// Dividing by divCos and divSin gives half-widths rad/divCos and rad/divSin; rad 3,
			// divCos 1, divSin 2 give an ellipse 6 wide and 3 tall.
			circleYpos = Mathf.Sin(Mathf.Deg2Rad * theta) * rad / divSin;
			//線を引く始点を中心からの相対座標で指定する
			line.SetPosition(i, new Vector3(circleXpos, circleYpos, 0f));            
			theta += (360f / (_seg));
		}
		line.startColor = startCol;
		line.endColor = endCol;
		this.destroyInGame = isDestroy;
	}

	public void drawDiamond(float width, float horizon, float vertical, Color startCol, Color endCol, bool isDestroy){	
		this.destroyInGame = isDestroy;
		CheckNullLineRenderer();
		line.loop = true;
		line.useWorldSpace = false;
		// Only startWidth is set for diamonds, lines and triangles; endWidth keeps whatever value
		// it had.
		line.startWidth = width;
		line.startColor = startCol;
		line.endColor = endCol;

		line.positionCount = 4;
		// Vertices at half the given sizes: horizon 4 and vertical 2 give (0,1), (2,0), (0,-1),
		// (-2,0).
		line.SetPosition(0, new Vector3(0f,vertical/2f, 0f));
		line.SetPosition(1, new Vector3(horizon/2f, 0f, 0f));
		line.SetPosition(2, new Vector3(0f, -vertical/2f, 0f));
		line.SetPosition(3, new Vector3(-horizon/2f, 0f, 0f));
	}

	public void drawLine(float width, Vector3 pos1, Vector3 pos2, Color startCol, Color endCol, bool isDestroy){	
		this.destroyInGame = isDestroy;
		CheckNullLineRenderer();
		line.loop = false;
		line.useWorldSpace = false;
		line.startWidth = width;
		line.startColor = startCol;
		line.endColor = endCol;

		line.positionCount = 2;
		line.SetPosition(0, pos1);
		line.SetPosition(1, pos2);
	}

	public void drawTriangle (float width, float lineLength, Color startCol, Color endCol, bool isDestroy){	
		this.destroyInGame = isDestroy;
		CheckNullLineRenderer();
		line.loop = true;
		line.useWorldSpace = false;
		line.startWidth = width;
		line.startColor = startCol;
		line.endColor = endCol;

		line.positionCount = 3;
		// Equilateral triangle with its base on the x axis: lineLength 2 puts the apex at about
		// (0, 1.732).
		float verticalLength = Mathf.Sqrt(3)/2 * lineLength;
		line.SetPosition(0, new Vector3(-lineLength/2, 0f, 0f));
		line.SetPosition(1, new Vector3(lineLength/2, 0f, 0f));
		line.SetPosition(2, new Vector3(0f, verticalLength, 0f));
	}
}
