using UnityEngine;

/// <summary>
/// Spins the coin about its local z axis.
/// </summary>
public class Zhzuanjinbi : MonoBehaviour {
public float zhengfan = 1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// zhengfan 1 gives 100 degrees per second. A negative value reverses the spin, and 0 stops
		// it.
		transform.Rotate(0,0,-Time.deltaTime*zhengfan*100);
	}
}
