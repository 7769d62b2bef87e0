/*
 * Tutorial hint trigger. Each tishiID shows its dialog through Duihuakuang only once, recorded in
 * PlayerPrefs under "Level1ts-" plus the ID. For every ID except 15, showing the hint also sets
 * both players to IDLE. Half a second later, yanchi either keeps the collider off (IDs 11 and 14
 * to 20) or shows a button and destroys the trigger.
 */
using UnityEngine;

public class Level1TS : MonoBehaviour {
    public int tishiID;
	// Use this for initialization
	void Start () {
	
	}

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnTriggerEnter(Collider col)
    {
        // A saved 1 means the hint was already shown, so entering again does nothing.
        if (PlayerPrefs.GetInt("Level1ts-" + tishiID) == 0)
        {
            GameObject.Find("Canvas").GetComponent<Menuzhengchang>().Duihuakuang(tishiID);
            PlayerPrefs.SetInt("Level1ts-" + tishiID, 1);
            if (tishiID != 15)
            {
                GameObject.Find("Canvas").GetComponent<Menuzhengchang>().player[0].m_state = Runner.State.IDLE;
                GameObject.Find("Canvas").GetComponent<Menuzhengchang>().player[1].m_state = Runner.State.IDLE;
            }
            else
            {
                
            }
            gameObject.GetComponent<BoxCollider>().enabled = false;
            Invoke("yanchi", 0.5f);
        }
    }

    void yanchi()
    {
        if (tishiID == 11 || tishiID == 14 || tishiID == 15 || tishiID == 16 || tishiID == 17 || tishiID == 18 || tishiID == 19 || tishiID == 20)
        {
            gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            // ID 1 reveals startBtnJUMP, and every other ID that reaches here reveals
            // fuhuoquedong3.
            if (tishiID == 1)
            {
                GameObject.Find("Canvas").GetComponent<Menuzhengchang>().startBtnJUMP.gameObject.SetActive(true);
            }
            else
            {
                GameObject.Find("Canvas").GetComponent<Menuzhengchang>().fuhuoquedong3.gameObject.SetActive(true);
            }
            Destroy(gameObject);
        }
        
    }
}
