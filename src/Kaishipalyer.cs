using UnityEngine;

public class Kaishipalyer : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // The child is shown only once tiaoyueli reaches 10 or more.
        if (PlayerPrefs.GetInt("tiaoyueli") >= 10) {
            transform.FindChild("daoju/Runner/GameObject/stickman/chibang").gameObject.SetActive(true);
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
