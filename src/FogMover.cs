/*
 * When useOffset is set, scrolls the main texture vertically at runMoveSpeed per second, wrapping
 * the offset into 0 to 1.
 */
using UnityEngine;

public class FogMover : MonoBehaviour 
{
	public float runMoveSpeed = 0.1f;
	float m_offset = 0;
	public bool useOffset = false;

	// Update is called once per frame
	void Update () 
	{

		if(useOffset)
		{
			m_offset += (Time.deltaTime * runMoveSpeed);
			m_offset %= 1;
			
			// sharedMaterial is edited, so every renderer using this material scrolls too.
			GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", new Vector2(0, m_offset));
			
		}

	}
}
