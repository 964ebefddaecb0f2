/*
 * Draws a radius 3 circle on the starModel child in its emission color, fading alpha by 1 toward
 * the end, and spins 2 degrees per frame.
 */
using UnityEngine;

public class displayCannotSet : MonoBehaviour {
	void Start() {
		Color col = transform.Find("starModel").GetComponent<MeshRenderer>().material.GetColor("_EmissionColor");
		drawManager.drawCircle(50, 3, 0.05f, col, col - new Color(0,0,0,1), transform.Find("starModel").gameObject);
	}
	void Update () {
		transform.Rotate(new Vector3(0f, 0f, -2f));
	}
}
