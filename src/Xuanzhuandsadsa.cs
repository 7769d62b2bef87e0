/*
 * Spins this object about z in step with the player's horizontal speed, sampled every half second,
 * and plays its particles only while that speed is nonzero.
 */
using UnityEngine;
using System.Collections;

public class Xuanzhuandsadsa : MonoBehaviour {
	public Transform player;
	float Xzhou1,Xzhou2;
	public ParticleSystem par;
	float sudu;

	// Use this for initialization
	void Start () {
		
	}

	void OnEnable(){
		StartCoroutine ("qiusudu");
	}



	IEnumerator qiusudu(){
		Xzhou1 = player.position.x;
		yield return new WaitForSeconds (0.5f);
		Xzhou2 = player.position.x;
		// Doubling turns a half-second change into units per second.
		sudu = (Xzhou2 - Xzhou1) * 2;
		StartCoroutine("qiusudu");
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (0f,0f,Time.deltaTime*sudu*100);
		if (sudu == 0) {
			par.Stop ();
		} else {
			par.Play ();

		}
	}
}
