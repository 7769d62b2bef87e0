using UnityEngine;

/// <summary>
/// Spins around the y axis at 50 degrees per second, independent of frame rate.
/// </summary>
public class Xuanzhuanguang : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		//旋转，不要太快，用Time.deltatime实现
		transform.Rotate(0,Time.deltaTime*50,0);
	}
}
