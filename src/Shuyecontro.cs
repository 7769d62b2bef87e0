/*
 * Collectible keyed by shuID, and Start removes it at once if "Zhuanji" plus shuID is already 1.
 * On contact it places the Canvas's shu at its screen position and calls ShuMove. It then marks
 * itself collected, adds 2 through IncreseFuel, saves and destroys itself.
 */
using UnityEngine;

public class Shuyecontro : MonoBehaviour {
    public int shuID;
	// Use this for initialization
	void Start () {
        if (PlayerPrefs.GetInt("Zhuanji" + shuID) == 1)
        {
            Destroy(gameObject);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void OnTriggerEnter(Collider col)
    {
        Vector2 pos = Camera.main.WorldToScreenPoint(transform.position);
        GameObject.Find("Canvas").GetComponent<Menuzhengchang>().shu.transform.position = pos;
        GameObject.Find("Canvas").GetComponent<Menuzhengchang>().ShuMove();
        PlayerPrefs.SetInt("Zhuanji" + shuID, 1);
        TestTime.instence.IncreseFuel(2);
        TestTime.instence.Saves();
        Destroy(gameObject);
    }
}
