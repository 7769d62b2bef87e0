/*
 * Sets global Physics.gravity to platformGravity while a Player-tagged collider is inside this
 * trigger, and to noGravity when it leaves.
 */
using UnityEngine;

public class GravityTrigger : MonoBehaviour 
{
    public Vector3 platformGravity = new Vector3(0.0f, -10.0f, 0.0f);
	public Vector3 noGravity = new Vector3(0.0f, 0.0f, 0.0f);

	void OnTriggerStay(Collider col)
	{
		if(col.gameObject.tag.Equals("Player"))
		{
			// Reapplied every physics step while inside, so any other change to gravity is
			// overwritten until the player exits.
			Physics.gravity = platformGravity;
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag.Equals("Player"))
		{
			Physics.gravity = platformGravity;
		}
	}

	void OnTriggerExit(Collider col) 
	{
		if(col.gameObject.tag.Equals("Player"))
		{
			// Physics.gravity is global, so this affects every rigidbody in the scene, not just
			// the player.
			Physics.gravity = noGravity;		
		}
	}

}
