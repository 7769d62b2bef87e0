using UnityEngine;

public class Didid : MonoBehaviour {
    public int ID;
    // Use this for initialization
    void Start () {
        transform.SetParent(null);
        // Kept only while the saved value for this ID is zero; any other saved value destroys the
        // object at start.
        if (PlayerPrefs.GetInt("Level1ts-" + ID) == 0) {
            if (PlayerPrefs.GetInt("tiaoyueli") >= 10) {
                transform.FindChild("daoju/Runner/GameObject/stickman/chibang").gameObject.SetActive(true);
            }
        } else {
            Destroy(gameObject);
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
