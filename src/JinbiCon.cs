/*
 * Instantiates one of JinbiLevel. When the day of the month differs from the saved one, it rolls a
 * new index from 0 to 4 and saves both the index and the day.
 */
using UnityEngine;
using System;

public class JinbiCon : MonoBehaviour
{
    public GameObject[] JinbiLevel;
    private int guanka;

	void Awake()
    {
        if (System.DateTime.Now.Day != PlayerPrefs.GetInt("today"))
        {
            guanka = UnityEngine.Random.Range(0, 5);

            PlayerPrefs.SetInt("jinbilevel", guanka);
            PlayerPrefs.SetInt("today", System.DateTime.Now.Day);
        }
        Instantiate(JinbiLevel[PlayerPrefs.GetInt("jinbilevel")]);
	}
	void Start ()
    {

    }
	void Update ()
    {

    }
}
