/*
 * Returns the style of the first entry whose width and height exactly match the current screen, or
 * null when nothing matches or the array is null.
 */
using UnityEngine;

[System.Serializable]
public class GuiStyleEx
{
	public GUIStyle gs;
	public int width;
	public int height;
	
	public static GUIStyle getStyle(GuiStyleEx[] gse)
	{
		if(gse != null)
		{
			for(int i = 0; i < gse.Length; i++)
			{
				if(UnityEngine.Screen.width == gse[i].width && UnityEngine.Screen.height == gse[i].height)
				{ return gse[i].gs; }
			}
		}
		
		return null;
		
	}
}
