using UnityEngine;

public class Misc2
{
	/// <summary>
	/// Instantiates prefab at pos and destroys the copy after ttl seconds. A missing prefab does
	/// nothing.
	/// </summary>
	public static GameObject createAndDestroy(GameObject prefab, Vector3 pos, float ttl)
	{
		if (prefab == null)
		{
			return null;
		}

		GameObject go = Object.Instantiate(prefab, pos, Quaternion.identity) as GameObject;
		Object.Destroy(go, ttl);
		return go;
	}
}
