/*
 * During the gizmo pass, snaps this object onto the object found with the "Hole" tag and draws a
 * sphere there, red when none is found.
 */
using UnityEngine;

public class GizmoDrawHole : MonoBehaviour 
{
	public bool drawGizmo = true;

	public Color color = new Color(0.5f,0.5f,1.0f,0.5f);
	public float size = 2.0f;

	public void OnDrawGizmos() 
	{

		GameObject holeObj = GameObject.FindWithTag("Hole");
    	if(holeObj){ transform.position = holeObj.transform.position; }

		if(drawGizmo)
		{

			if(holeObj){ Gizmos.color = color; }
			else { Gizmos.color = Color.red; }

			Gizmos.DrawSphere(transform.position, size);
		}
	}
}
