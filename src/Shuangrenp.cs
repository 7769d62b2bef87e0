/*
 * A pickup that, when named shuangren, brings the second runner in at the first runner's position,
 * starts the game and then hides itself for 5 seconds. Any other object using this component
 * deactivates the second runner on contact instead. Start detaches it from its parent and caches
 * both runners from the Canvas's Menuzhengchang.
 */
using UnityEngine;

public class Shuangrenp : MonoBehaviour {
    private Transform posPlayer2;
    private Transform posPlayer1;
    private ParticleSystem par1,par2;
    private ParticleSystem.MainModule parxiugai1, xiugai2;
    private Transform daoju;

    // Use this for initialization
    void Start () {
        transform.SetParent(null);
        posPlayer2 = GameObject.Find("Canvas").GetComponent<Menuzhengchang>().player[1].transform;

        posPlayer1 = GameObject.Find("Canvas").GetComponent<Menuzhengchang>().player[0].transform;
        // Other objects enlarge their vortex particles by writing through the MainModule handles,
        // which change the particle systems themselves.
        if (gameObject.name.Equals("shuangren")) {
            if (PlayerPrefs.GetInt("tiaoyueli") >= 10)
            {
                transform.FindChild("daoju/Runner/GameObject/stickman/chibang").gameObject.SetActive(true);
            }
        }
        else {
            par1 = transform.Find("CFXM3_Vortex_Air (Yellow)").GetComponent<ParticleSystem>();
            par2 = transform.Find("CFXM3_Vortex_Air (Yellow)/CFXM3 Pulse").GetComponent<ParticleSystem>();
            parxiugai1 = par1.main;
            xiugai2 = par2.main;
            parxiugai1.startSize = 1.7f;
            xiugai2.startSize = 2.5f;
        }

        daoju = transform.Find("daoju");
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnTriggerEnter(Collider col) {
        if (gameObject.name.Equals("shuangren")) {
            posPlayer2.gameObject.SetActive(true);
            posPlayer2.position = posPlayer1.position;
            // dsadd makes the second runner do the forced high jump on its first non-IDLE
            // handleInput.
            GameObject.Find("Canvas").GetComponent<Menuzhengchang>().player[1].dsadd = true;
            BaseGameManager.startGame();
            GetComponent<BoxCollider>().enabled = false;
            daoju.gameObject.SetActive(false);
            // Yanchisd turns the collider and the daoju visuals back on, so the pickup can trigger
            // again.
            Invoke("Yanchisd", 5);
        } else {
            posPlayer2.gameObject.SetActive(false);


        }
    }

    private void Yanchisd() {
        GetComponent<BoxCollider>().enabled = true;
        daoju.gameObject.SetActive(true);
    }
}
