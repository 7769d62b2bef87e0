using UnityEngine;

public class xuanzhuanling : MonoBehaviour {
    public float speed = 50f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Spins about Z at speed degrees per second, whatever the frame rate.
        transform.Rotate(0f, 0f, Time.deltaTime * speed);
	}
}
