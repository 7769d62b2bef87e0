/*
 * Replaces the global physics gravity with this vector once, at start.
 */
using UnityEngine;

public class SetGravity : MonoBehaviour
{
    public Vector3 gravity = new Vector3(0, -79f, 0);

	void Start()
	{
        Physics.gravity = gravity;
    }

}
