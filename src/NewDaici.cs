/*
 * Handles a hit on a player: it deals damage, freezes movement, hides the player's Runner child
 * after a short delay and shows a failure UI for the scene, while ramping the time scale back up
 * from zero. siwanmg branches on the active scene name. In Level-1 it drives the two players held
 * by Menuzhengchang on the Canvas. In other scenes it damages whatever Damagable the hit object
 * carries. CaptureScreen is separate: it renders a camera into a PNG file and returns the texture.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class NewDaici : MonoBehaviour {

	public float damage = 10f;

	// Use this for initialization
	void Start () 
	{
	
	}

    /// <summary>
    /// Entry point for the hit object; the time ramp starts first, so it runs even when no
    /// Damagable is found.
    /// </summary>
    public void siwanmg(GameObject col)
    {
		StartCoroutine("Huanmantime");
        Damagable Dam;
        // In Level-1 the damaged player is chosen by col's name: "Player" maps to player[0] and
        // any other name to player[1]; both players are frozen either way.
        if (SceneManager.GetActiveScene().name.Equals("Level-1"))
        {
          
            if (col.gameObject.name.Equals("Player"))
            {
                GameObject.Find("Canvas").GetComponent<Menuzhengchang>().player[0].gravity = 50;
                // Jump height grows with the stored int: a value of 25 gives 2 + 0.04 * 25 = 3,
                // and a missing key reads as 0, giving 2.
                GameObject.Find("Canvas").GetComponent<Menuzhengchang>().player[0].jumpHeight = 2 + 0.04f * PlayerPrefs.GetInt("tiaoyueli");
                Dam = GameObject.Find("Canvas").GetComponent<Menuzhengchang>().player[0].GetComponent<Damagable>();
                Dam.damage(damage, transform.position, false);
                StartCoroutine(Yanchiyincang(Dam));
                GameObject.Find("Canvas").GetComponent<Menuzhengchang>().player[0].GetComponent<CharacterController>().enabled = false;
                GameObject.Find("Canvas").GetComponent<Menuzhengchang>().player[0].GetComponent<Runner>().enabled = false;
                GameObject.Find("Canvas").GetComponent<Menuzhengchang>().player[1].GetComponent<CharacterController>().enabled = false;
                GameObject.Find("Canvas").GetComponent<Menuzhengchang>().player[1].GetComponent<Runner>().enabled = false;
                GameObject.Find("Canvas").GetComponent<Menuzhengchang>().Shibaixianshi();
            }
            else
            {
                Dam = GameObject.Find("Canvas").GetComponent<Menuzhengchang>().player[1].GetComponent<Damagable>();
                Dam.damage(damage, transform.position, false);
                StartCoroutine(Yanchiyincang(Dam));
                GameObject.Find("Canvas").GetComponent<Menuzhengchang>().player[1].GetComponent<CharacterController>().enabled = false;
                GameObject.Find("Canvas").GetComponent<Menuzhengchang>().player[1].GetComponent<Runner>().enabled = false;
                GameObject.Find("Canvas").GetComponent<Menuzhengchang>().player[0].GetComponent<CharacterController>().enabled = false;
                GameObject.Find("Canvas").GetComponent<Menuzhengchang>().player[0].GetComponent<Runner>().enabled = false;
                GameObject.Find("Canvas").GetComponent<Menuzhengchang>().Shibaixianshi();
            }

        }
        else
        {
            Dam = col.gameObject.GetComponent<Damagable>();
            // Objects without a Damagable are ignored here, apart from the time ramp already
            // started.
            if (Dam)
            {
                Debug.Log("damage" + col.gameObject.name);
                Dam.damage(damage, transform.position, false);
                StartCoroutine(Yanchiyincang(Dam));
                print("失败");
                if (SceneManager.GetActiveScene().name.Equals("TILI"))
                {
                    GameObject.FindGameObjectWithTag("Player").GetComponent<TiliplayerLianxi>().enabled = false;
                    GameObject.FindGameObjectWithTag("Player").GetComponent<CapsuleCollider>().enabled = false;
                    GameObject.Find("Canvas").GetComponent<DuanlianTili>().UIchuxian();
                }
                else if (SceneManager.GetActiveScene().name.Equals("JINBI"))
                {
                    GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterController>().enabled = false;
                    GameObject.FindGameObjectWithTag("Player").GetComponent<Runner>().enabled = false;
                    GameObject.Find("Canvas").GetComponent<JinbiUIckongzhi>().TiaozhanshibaiUIin();
                }
                else
                {
                    GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterController>().enabled = false;
                    GameObject.FindGameObjectWithTag("Player").GetComponent<Runner>().enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Waits 0.15 s plus 0.05 s, 0.2 s of scaled time in total, before deactivating the child named
    /// Runner under the damaged object.
    /// </summary>
    IEnumerator Yanchiyincang(Damagable dam)
    {
        yield return new WaitForSeconds(0.15f);
        yield return new WaitForSeconds(0.05f);
        dam.transform.FindChild("Runner").gameObject.SetActive(false);
    }

    /// <summary>
    /// 视差背景截图
    /// </summary>
    public Texture2D CaptureScreen(Camera c, Rect r)
    {
        RenderTexture rt = new RenderTexture((int)r.width, (int)r.height, 0);
        c.targetTexture = rt;
        c.Render();
        // ReadPixels copies from RenderTexture.active, so the target must be made active before
        // reading.
        RenderTexture.active = rt;
        Texture2D screenShot = new Texture2D((int)r.width, (int)r.height, TextureFormat.RGB24, false);
        screenShot.ReadPixels(r, 0, 0);
        screenShot.Apply();
        // Puts the camera back to drawing on screen and clears the active target before the
        // temporary texture is destroyed.
        c.targetTexture = null;
        RenderTexture.active = null;
        Destroy(rt);
        // The PNG bytes are taken before Compress changes the texture's format.
        byte[] bytes = screenShot.EncodeToPNG();
        screenShot.Compress(false);
        // With a stored value of 3 the file is Leveltupian3.png under persistentDataPath.
        string filename = Application.persistentDataPath + "/Leveltupian"+PlayerPrefs.GetInt("levleguanka")+".png";
        System.IO.File.WriteAllBytes(filename, bytes);
        Debug.Log(string.Format("截屏了一张照片: {0}", filename));
        return screenShot;
    }


	IEnumerator Huanmantime()
	{
		// The time scale climbs by twice the frame time on each frame, yielding once per frame,
		// and is then pinned to exactly 1 so an overshoot such as 1.04 is not kept.
		float scale=0;
		while(scale<1)
		{
			scale+=Time.deltaTime*2;
			Time.timeScale = scale;
			yield return 1;
		}
		Time.timeScale = 1;
	}
}
