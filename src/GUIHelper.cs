using UnityEngine;

public class GUIHelper
{
	/// <summary>
	/// Turns screen fractions into pixels, e.g. (0.5, 0.5, 0.3, 0.1) on 1000x800 gives
	/// (500, 400, 300, 80).
	/// </summary>
	public static Rect screenRect(float x, float y, float w, float h)
	{
		return new Rect(x * Screen.width, y * Screen.height, w * Screen.width, h * Screen.height);
	}
}
