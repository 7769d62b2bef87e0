/*
 * Sends the entry and exit of objects carrying BasePlayer to BaseGameManager along with this
 * volume's id, and draws a colored cube gizmo in the editor.
 */
using UnityEngine;

public class OutOfBounds : MonoBehaviour {

	public Color gizmoColor = Color.red;
	public string id = string.Empty;

	void OnDrawGizmos()
	{
		Gizmos.color = gizmoColor;
		// The cube size is localScale rotated by localRotation.
		Gizmos.DrawCube(transform.position, transform.localRotation * transform.localScale);
	}

	void OnTriggerEnter(Collider col) 
	{
		BasePlayer player = col.gameObject.GetComponent<BasePlayer>();
		if (player)
		{
			BaseGameManager.playerEntersBounds(player, id);
		}
	}

	void OnTriggerExit(Collider col)
	{
		BasePlayer player = col.gameObject.GetComponent<BasePlayer>();
		if (player)
		{
			BaseGameManager.playerOutOfBounds(player, id);
		}
	}
}
