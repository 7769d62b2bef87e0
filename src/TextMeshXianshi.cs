/*
 * Picks a TextMesh font from those held by TestTime.instence: the Chinese font when the saved
 * "YUYAN" setting is "ZH", otherwise one of two English fonts chosen by antherfontEN. This needs
 * TestTime's Awake to have set instence before this Start runs.
 */
using UnityEngine;
using System;

public class TextMeshXianshi: MonoBehaviour {

    private TextMesh tex;
    public bool antherfontEN;
    void Awake()
    {
        tex = GetComponent<TextMesh>();
    }
    // Use this for initialization
    void Start () {
	 if (PlayerPrefs.GetString("YUYAN").Equals("ZH"))
        {
            tex.font = TestTime.instence.zhfont;
        }
        else
        {
            if (!antherfontEN)
            {
                tex.font = TestTime.instence.enfont;
            }
            else
            {
                tex.font = TestTime.instence.enfont2;
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
