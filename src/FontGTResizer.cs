/*
 * Swaps the GUIText font and material for highResFont, only when the screen is exactly 2048 pixels
 * wide.
 */
using UnityEngine;

public class FontGTResizer : MonoBehaviour 
{
	public Font highResFont;

	// Use this for initialization
	void Start () 
	{
		if(UnityEngine.Screen.width == 2048)
		{
			GetComponent<GUIText>().font = highResFont;
			GetComponent<GUIText>().material = highResFont.material;
		}	
	}
}
