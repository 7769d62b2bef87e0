using UnityEngine;

public class GameControlleres : MonoBehaviour {
    public GameObject[] Levels;
	// Use this for initialization
	void Awake () {
        // levleguanka is 1-based, so it must be between 1 and Levels.Length.
        Instantiate(Levels[PlayerPrefs.GetInt("levleguanka") - 1]);
	}
}
