using UnityEngine;

/// <summary>
/// Empty behaviour. Every callback does nothing.
/// </summary>
public class Test : MonoBehaviour {
    void Awake()
    {

    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
