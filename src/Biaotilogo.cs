/*
 * Picks the logo sprite from the saved YUYAN language setting and loops a sweep of the guang
 * object across the logo. Start sets the sprite once: "ZH" gives zhlogo and any other value gives
 * enlogo. OnEnable starts the moveguang loop.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Biaotilogo : MonoBehaviour {
    public Image logo;
    public GameObject guang;
    public Transform logostartpos;
    public Transform logoenpos;
    public Sprite enlogo;
    public Sprite zhlogo;
    public float speed = 0.3f;
    public float jiange = 3f;
	// Use this for initialization
	void Start () {
        if (PlayerPrefs.GetString("YUYAN").Equals("ZH"))
        {
            logo.sprite = zhlogo;
        }
        else
        {
            logo.sprite = enlogo;
        }
	}
    void OnEnable()
    {
        StartCoroutine("moveguang");
    }
	// Update is called once per frame
	void Update () {
	
	}
    IEnumerator moveguang()
    {
        guang.transform.position = logostartpos.position;
        guang.MoveTo(logoenpos.position, speed, 0f, EaseType.linear);
        // Waits out the sweep time speed and then the pause jiange before restarting, so with the
        // defaults each cycle takes 3.3 seconds.
        yield return new WaitForSeconds(speed);
        yield return new WaitForSeconds(jiange);
        // Restarts itself by name, so the sweep repeats for as long as the object stays active.
        StartCoroutine("moveguang");
    }
}
