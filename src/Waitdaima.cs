/*
 * Animates a localized "please wait" label with zero to three trailing dots, one step per second,
 * for as long as its object stays active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;using UnityEngine.UI;

public class Waitdaima : MonoBehaviour {
    public Text xianshi;
    void OnEnable()
    {
        // Coroutines stop when the object is disabled, so each enable starts the loop fresh.
        // Stopping by name first avoids running a second copy.
        StopCoroutine("wait");
        StartCoroutine("wait");
    }
    void Update()
    {
        
    }
    IEnumerator wait()
    {
        if (PlayerPrefs.GetString("YUYAN").Equals("ZH"))
        {
            xianshi.text = "  请稍等";
            yield return new WaitForSeconds(1.0f);
            xianshi.text = "  请稍等.";
            yield return new WaitForSeconds(1.0f);
            xianshi.text = "  请稍等..";
            yield return new WaitForSeconds(1.0f);
            xianshi.text = "  请稍等...";
            yield return new WaitForSeconds(1.0f);
            // Starts a fresh copy to repeat the four-second cycle. The language key is read again
            // on each pass.
            StartCoroutine("wait");
        }
        else
        {
            xianshi.text = "Please wait";
            yield return new WaitForSeconds(1.0f);
            xianshi.text = "Please wait" + ".";
            yield return new WaitForSeconds(1.0f);
            xianshi.text = "Please wait" + "..";
            yield return new WaitForSeconds(1.0f);
            xianshi.text = "Please wait" + "...";
            yield return new WaitForSeconds(1.0f);
            StartCoroutine("wait");
        }
    }
}
