/*
 * Destroys its own GameObject at start when Misc reports a mobile platform.
 */
using UnityEngine;

public class DestroyIfMobile : MonoBehaviour 
{
	void Start () 
	{
		if(Misc.isMobilePlatform())
			Destroy(this.gameObject);
	}
}
