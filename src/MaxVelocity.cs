using UnityEngine;

/**
* script to prevent a rigidbody from accellerating past the desired maximum velocity
**/
public class MaxVelocity : MonoBehaviour {

	public float maxSpeed = 9.5f;

	// Update is called once per frame
	void Update () {
		if (GetComponent<Rigidbody>())
		{
			if (GetComponent<Rigidbody>().velocity.magnitude > maxSpeed)
			{
				// Keeps the direction and trims the length, so a speed of 12 becomes exactly
				// maxSpeed (9.5).
				GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity.normalized * maxSpeed;
			}
		}
	}
}
