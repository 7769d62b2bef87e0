using UnityEngine;

public class Danmuneiorng : MonoBehaviour {
	float xzhou;
	float speed = 400;
	Transform endpos;
	// Use this for initialization
	void Start () {
		xzhou = transform.position.x;
		endpos = GameObject.Find ("Canvas/danmu/danmuendrtpos").transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Moves left 400 units per second in world space from the spawn x.
		transform.position = new Vector3 (xzhou -= Time.deltaTime * speed, transform.position.y, transform.position.z);
		// Removed once past the end marker, so comments never pile up.
		if (transform.position.x < endpos.position.x) {
			Destroy (gameObject);
		}
	}
}
