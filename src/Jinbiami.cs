/*
 * Makes a coin that, on first contact with an object carrying a Runner, flies to the
 * "Canvas/jinbi" UI position while growing from 0.3 to full scale. It then tells the Canvas
 * controller to add coins and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class Jinbiami : MonoBehaviour
{
    private Transform targ;
    /// <summary>
    /// Set on the first valid touch so that later triggers during the 0.6 s flight are ignored.
    /// </summary>
    private bool feiqi;

    // A runner touching the coin starts its flight, once.
    void OnTriggerEnter(Collider col)
    {
        if (feiqi || !col.GetComponent<Runner>())
        {
            return;
        }
        feiqi = true;
        // A stored audiokaiguan of 1 mutes this coin's AudioSource.
        if (PlayerPrefs.GetInt("audiokaiguan") == 1)
        {
            GetComponent<AudioSource>().mute = true;
        }
        else
        {
            GetComponent<AudioSource>().mute = false;
        }
        // A UI object at "Canvas/jinbi" must exist, or this throws.
        targ = GameObject.Find("Canvas/jinbi").transform;

        StartCoroutine("kaishidsa");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    IEnumerator kaishidsa()
    {
        gameObject.MoveTo(targ.position, 0.6f, 0f, EaseType.easeInCubic);
        gameObject.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        gameObject.ScaleTo(new Vector3(1, 1, 1), 0.6f, 0f, EaseType.linear);
        yield return new WaitForSeconds(0.6f);
        // The scene "Level-1" expects Menuzhengchang on the Canvas; every other scene expects
        // JinbiUIckongzhi.
        if (SceneManager.GetActiveScene().name.Equals("Level-1"))
        {
            GameObject.Find("Canvas").GetComponent<Menuzhengchang>().Jinbipao();
        }
        else
        {
            GameObject.Find("Canvas").GetComponent<JinbiUIckongzhi>().Jinbipao();
        }
        Destroy(gameObject);
    }
}
