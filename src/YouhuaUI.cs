using UnityEngine;

public class YouhuaUI : MonoBehaviour {
    public GameObject cam;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Keeps only the UI children within 20 units of cam on X active. cam must be set in the
        // inspector.
        foreach (Transform UI in transform)
        {
            if (UI.position.x > cam.transform.position.x - 20 && UI.position.x < cam.transform.position.x + 20)
            {
                UI.gameObject.SetActive(true);
            }
            else
            {
                UI.gameObject.SetActive(false);
            }
        }
	}
}
