/*
 * Tells whether the running player is an Android or iPhone build.
 */
using UnityEngine;

public class Misc
{
	public static bool isMobilePlatform()
	{
		return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
	}
}
