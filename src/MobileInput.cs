/*
 * Destroys its own game object at start unless running on a mobile platform or useInEditor is set.
 */
using UnityEngine;

public class MobileInput : MonoBehaviour {

	
	public bool useInEditor;
	public GUISkin guiSkin0;
	public bool useWarpAndRun = true;
	
	void Start () {
		
		if (!Misc.isMobilePlatform() && !useInEditor) {
			Destroy(gameObject);
			return;
		}
	}
	
	
	void OnGUI()
	{
	}
}
