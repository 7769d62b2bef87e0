using UnityEngine;

public class Renwudaoju : MonoBehaviour {
    Animation ani;
	// Use this for initialization
	void Start () {
        ani = GetComponent<Animation>();
	}
	
	// Update is called once per frame
	void Update () {
        // Requests idle every frame, so any other clip started on this Animation is soon replaced.
        ani.Play("idle");
	}
}
