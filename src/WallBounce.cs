/*
 * When the named player collides with this object, pushes the player back at each contact point
 * whose normal is not straight down. The impulse points along the reversed normal and is scaled by
 * the player's current speed.
 */
using UnityEngine;

public class WallBounce : MonoBehaviour
{
    public string playerName = "Player";

	void OnCollisionEnter(Collision col)
    {
		if (col.gameObject.name.Equals(playerName))
		{
            foreach(ContactPoint contact in col.contacts)
            {
				Debug.Log("contact"+ contact.normal);
				if (contact.normal!=-Vector3.up)
				{
					
					contact.otherCollider.GetComponent<Rigidbody>().AddForce(-1 * contact.normal * contact.otherCollider.GetComponent<Rigidbody>().velocity.magnitude, ForceMode.Impulse);
				}
			}
			
		}
    }
}
