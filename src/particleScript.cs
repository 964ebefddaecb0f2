/*
 * Removes its own object one second after Start; SetColor sets _EmissionColor on the particle
 * renderer's material.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class particleScript : MonoBehaviour {
	void destroyThis(){
		StartCoroutine(destroyCoroutine());
	}
	
	private IEnumerator destroyCoroutine(){
		yield return new WaitForSeconds(1f);
		Destroy(this.gameObject);
	}

	void Start(){
		destroyThis();
	}
	public void SetColor(Color col){
		GetComponent<ParticleSystemRenderer>().material.SetColor("_EmissionColor", col);
	}
}
