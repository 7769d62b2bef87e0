/*
 * Trigger that flips gravity. Start caches the player's Runner and the starting HUD positions from
 * the Canvas controller the scene uses: JinbiUIckongzhi in JINBI, Menuzhengchang elsewhere. A
 * trigger tagged Fanzhongli turns the player upside down and moves the HUD to alternate anchors.
 * Any other tag turns the player back and restores the cached positions. Both paths negate gravity
 * and jumpHeight, and the collider then stays off for half a second.
 */
using UnityEngine;

public class Fanzhongli : MonoBehaviour {
    Runner playerrunner;


    /// <summary>
    /// HUD positions saved in Start and used to put the HUD back on the normal path. xinpos is
    /// filled only outside JINBI, the only case where xin2 is used.
    /// </summary>
    Vector3 jindustarpos;
    Vector3 zantingpos;
    Vector3 jinbipos;
    Vector3 xinpos;

    Menuzhengchang menuui;
    JinbiUIckongzhi jinbiui;
	// Use this for initialization
	void Start () {
        playerrunner = GameObject.FindWithTag("Player").GetComponent<Runner>();

        if (Application.loadedLevelName.Equals("JINBI"))
        {
            jinbiui = GameObject.Find("Canvas").GetComponent<JinbiUIckongzhi>();

            jindustarpos = jinbiui.jindu.position;
            zantingpos = jinbiui.zanting2.position;
            jinbipos = jinbiui.jinbi.position;
        }
        else
        {
            menuui = GameObject.Find("Canvas").GetComponent<Menuzhengchang>();
            jindustarpos = menuui.jindu.position;
            zantingpos = menuui.zanting2.position;
            jinbipos = menuui.jinbi.position;
            xinpos = menuui.xin2.position;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void OnTriggerEnter(Collider col)
    {
        if (gameObject.tag.Equals("Fanzhongli"))
        {
            // The flipped state uses a step offset of 0 and the normal path uses 0.3. After each
            // change the controller is disabled and re-enabled.
            playerrunner.GetComponent<CharacterController>().stepOffset = 0;
            playerrunner.GetComponent<CharacterController>().enabled = false;
            playerrunner.GetComponent<CharacterController>().enabled = true;

            // Negation toggles the sign instead of setting it, so the result depends on the
            // current value. For example, a gravity of -20 becomes 20 here and returns to -20 on
            // the next trigger of either kind.
            playerrunner.gravity = -playerrunner.gravity;
            playerrunner.jumpHeight = -playerrunner.jumpHeight;

            // -1 marks the flipped state and 1 the normal one. Siwangdaimafangxiang reads this
            // value to orient its particles.
            playerrunner.fisfangjump = -1;
            // A Z rotation of 180 turns the player upside down while keeping the 90 degree Y
            // facing.
            playerrunner.transform.rotation = Quaternion.Euler(0, 90, 180);

            if (Application.loadedLevelName.Equals("JINBI"))
            {
                // While flipped, the HUD elements move to the jinduPOS, zantingxia and jinbixia
                // anchors.
                jinbiui.jindu.position = jinbiui.jinduPOS.position;
                jinbiui.zanting2.position = jinbiui.zantingxia.position;
                jinbiui.jinbi.position = jinbiui.jinbixia.position;
            }
            else
            {
                menuui.jindu.position = menuui.jinduPOS.position;
                menuui.zanting2.position = menuui.zantingxia.position;
                menuui.xin2.position = menuui.xinxia.position;
                menuui.jinbi.position = menuui.jinbixia.position;
            }
        }
        else
        {
            playerrunner.GetComponent<CharacterController>().stepOffset = 0.3f;
            playerrunner.GetComponent<CharacterController>().enabled = false;
            playerrunner.GetComponent<CharacterController>().enabled = true;

            playerrunner.gravity = -playerrunner.gravity;
            playerrunner.jumpHeight = -playerrunner.jumpHeight;

            playerrunner.fisfangjump = 1;
            playerrunner.transform.rotation = Quaternion.Euler(0, 90, 0);
            if (Application.loadedLevelName.Equals("JINBI"))
            {
                // Puts the HUD elements back at the positions captured in Start.
                jinbiui.jindu.position = jindustarpos;
                jinbiui.zanting2.position = zantingpos;
                jinbiui.jinbi.position = jinbipos;
            }
            else
            {
                menuui.jindu.position = jindustarpos;
                menuui.zanting2.position = zantingpos;
                menuui.xin2.position = xinpos;
                menuui.jinbi.position = jinbipos;
            }
        }

        if (GameObject.FindGameObjectWithTag("audios") != null)
        {
            if (GameObject.FindGameObjectWithTag("audios").GetComponent<AudioSource>().mute == false)
            {
                GameObject.Find("Player").GetComponent<AudioSource>().PlayOneShot(Audioyinyue.instence.nizhuan);
            }
        }
        // The collider goes off for 0.5 seconds, and Yanchi turns it back on.
        GetComponent<BoxCollider>().enabled = false;
        Invoke("Yanchi", 0.5f);
    }
    void Yanchi()
    {
        GetComponent<BoxCollider>().enabled = true;
    }
}
