/*
 * Runs a timed challenge scene. Start freezes time after a short intro animation. KaishiGame
 * spends one saved attempt and starts spawning random prefabs from tizi. Update spawns the next
 * prefab once the last one rises above y = -7.5. Xinzengjia counts collected hearts in the
 * "leijixin" pref toward a target that raises MAX_FUEL. A coroutine reruns every 0.1 s to keep the
 * tries label and the tries-left panels in line with the "cishu" pref.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DuanlianTili : MonoBehaviour 
{
    public Text xintex;

    /// <summary>
    /// Read once by each spawned object at its Start, so a change here only affects objects spawned
    /// afterwards.
    /// </summary>
    public float tizispeed;

    int tzcishu;
    public Text tiaozhantex;

    int xinvaule;

    public Text xintexs;

    /// <summary>
    /// The heart target. It is recomputed whenever MAX_FUEL rises below 10.
    /// </summary>
    int suoxuxin;

    
    public Text shuoming;
    
    public GameObject tiaozhanUI;

    public Image beijing;

    public Animator beijingse;

    public GameObject cishucu;
    public GameObject cishubuzu;

    public GameObject xin;

    public GameObject[] tizi;

    public GameObject startpos;
    public GameObject jieshupos;

    GameObject tizisss;

    /// <summary>
    /// A one-shot request flag: the next Update spawns one prefab and clears the flag.
    /// </summary>
    bool istoufang;

    bool isstartgame;

    public Text BtnstartUI;

    public GameObject zantingUI;

	// Use this for initialization
	void Start () 
    {
        // Restores a saved background colour and forces alpha to 1.
        beijing.color = new Color(PlayerPrefs.GetFloat("yanse1"), PlayerPrefs.GetFloat("yanse2"), PlayerPrefs.GetFloat("yanse3"), 1);

         
        StartCoroutine(Jianting());

        if (PlayerPrefs.GetInt("MAX_FUEL") < 10)
        {
            // For example, MAX_FUEL 6 gives (6-4)*100 = 200 hearts, and MAX_FUEL 9 gives 500. From
            // 10 upward the target is a flat 100.
            suoxuxin = (PlayerPrefs.GetInt("MAX_FUEL") - 4) * 100;
        }
        else
        {
            suoxuxin = 100;
        }

        xinvaule = PlayerPrefs.GetInt("leijixin");

        xintexs.text = Language.Get("LEIJIXIN")+ xinvaule + "/" + (suoxuxin);

        xintex.text = xinvaule + "/" + (suoxuxin);

        tilishangxiantex.text = Language.Get("DANGQIANSHANGXIAN") + TestTime.instence.Fuel + "/" + PlayerPrefs.GetInt("MAX_FUEL");

        shuoming.text = Language.Get("LEIJISHU")+suoxuxin + Language.Get("LEIJINEIRONG");

        BtnstartUI.text = Language.Get("STARTTIAOZHAN");
        StartCoroutine("beijingshaio");
	}

    IEnumerator beijingshaio()
    {
        beijingse.Play("beijing",0,0);
        yield return new WaitForSeconds(0.1f);

        // Time stops 0.1 s after the intro starts and stays frozen until KaishiGame or JixuGame
        // sets timeScale back to 1.
        Time.timeScale = 0;
    }


    public void Beijingxiao()
    {
        beijing.gameObject.SetActive(false);
    }

    public Text tilishangxiantex;

    public void FanhuiJianshen()
    {
        // Stores an exit flag before the exit animation plays.
        PlayerPrefs.SetInt("isexittili", 1);
        StartCoroutine("Tuichu");
        Audioyinyue.instence.Btnsheng();
    }

    public void FanhuiShop()
    {
        PlayerPrefs.SetInt("isexittilishop", 1);
        StartCoroutine("Tuichu");
        Audioyinyue.instence.Btnsheng();
    }

    IEnumerator Tuichu()
    {
        beijing.gameObject.SetActive(true);

        beijingse.Play("beijing2", 0, 0);
        yield return new WaitForSeconds(0.1f);


    }

    IEnumerator Jianting()
    {
        // Reloads the cached try count, so a decrement from KaishiGame is overwritten with the
        // saved value on the next pass.
        tzcishu = PlayerPrefs.GetInt("cishu");

        if (PlayerPrefs.GetInt("cishu") > 0)
        {
            tiaozhantex.text = Language.Get("TIAOZHANCISHU")+PlayerPrefs.GetInt("cishu") + "/5";
            BtnstartUI.text = Language.Get("STARTTIAOZHAN");
            cishucu.SetActive(true);
            cishubuzu.SetActive(false);
        }
        else
        {
            tiaozhantex.text = Language.Get("TIAOZHANCISHU") + PlayerPrefs.GetInt("cishu") + "/5";
            cishucu.SetActive(false);
            cishubuzu.SetActive(true);
        }



        // WaitForSeconds counts scaled time, so this refresh loop stalls while timeScale is 0.
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(Jianting());

    }
	
	// Update is called once per frame
	void Update () 
    {
        // Keeps the background animator running during the frozen intro and during pauses.
        beijingse.updateMode = AnimatorUpdateMode.UnscaledTime;

        // The speed grows by 0.01 per scaled second. After 100 s of play, new objects rise 1 unit
        // per second faster.
        tizispeed += Time.deltaTime * 0.01f;

        if (istoufang)
        {
            Jiazaiyuzhi();
            istoufang = false;
            
        }

        if (tizisss != null)
        {
            // Only the most recent spawn is watched, because each spawn replaces tizisss.
            if (tizisss.transform.position.y > -7.5f)
            {
                istoufang = true;
            }
        }
	}


    public void KaishiDuanTili()
    {
        
    }

    IEnumerator Xindonghua()
    {
        xin.ScaleTo(new Vector3(1.3f, 1.3f, 1.3f), 0.1f, 0, EaseType.linear);
        yield return new WaitForSeconds(0.1f);
        xin.ScaleTo(new Vector3(0.9f, 0.9f, 0.9f), 0.1f, 0, EaseType.linear);
        yield return new WaitForSeconds(0.1f);
        xin.ScaleTo(new Vector3(1.2f, 1.2f, 1.2f), 0.1f, 0, EaseType.linear);
        yield return new WaitForSeconds(0.1f);
        xin.ScaleTo(new Vector3(1f, 1f, 1f), 0.1f, 0, EaseType.linear);
        
    }


    /// <summary>
    /// Called once per heart. The count must hit the target exactly (==), then it resets to 0.
    /// Below 10, MAX_FUEL also rises by one and the target grows, for example from 200 to 300, or
    /// becomes the flat 100 once MAX_FUEL reaches 10.
    /// </summary>
    public void Xinzengjia()
    {
        xinvaule++;

        if (PlayerPrefs.GetInt("MAX_FUEL") < 10)
        {
            if (xinvaule == suoxuxin)
            {
                xinvaule = 0;
                PlayerPrefs.SetInt("leijixin", xinvaule);


                TestTime.instence.MAX_FUEL = TestTime.instence.MAX_FUEL + 1;
                PlayerPrefs.SetInt("MAX_FUEL", TestTime.instence.MAX_FUEL);
                TestTime.instence.IncreseFuel(1);
                TestTime.instence.Saves();
                suoxuxin = PlayerPrefs.GetInt("MAX_FUEL") < 10 ? (PlayerPrefs.GetInt("MAX_FUEL") - 4) * 100 : 100;

                xintex.text = xinvaule + "/" + (suoxuxin);

            }
        }
        else
        {
            if (xinvaule == suoxuxin)
            {
                xinvaule = 0;
                PlayerPrefs.SetInt("leijixin", xinvaule);
                TestTime.instence.IncreseFuel(1);
                TestTime.instence.Saves();
                xintex.text =xinvaule + "/" + (100);
            }
        }


        // The count is saved on every call, so partial progress survives leaving the scene.
        PlayerPrefs.SetInt("leijixin", xinvaule);

        xintex.text = xinvaule + "/" + (suoxuxin);

        // The coroutine was started by name, which lets StopCoroutine by name cut off an
        // unfinished pulse before it restarts.
        StopCoroutine("Xindonghua");

        StartCoroutine("Xindonghua");
        
    }



    void Jiazaiyuzhi()
    {
        // The integer upper bound is exclusive, so x ranges over -14 to 14.
        int suiji = Random.Range(-14, 15);
        int suiji2 = 0;

        int gailv = Random.Range(0, 100);
        // There is a 20% chance of index 0 or 1, otherwise index 2, 3 or 4, so tizi needs at least
        // five entries.
        if (gailv < 20)
        {
            suiji2 = Random.Range(0, 2);
        }
        else
        {
            suiji2 = Random.Range(2, 5);
        }

        tizisss = Instantiate(tizi[suiji2], new Vector3(suiji, startpos.transform.position.y, startpos.transform.position.z), Quaternion.identity) as GameObject;


        
    }


    public void KaishiGame()
    {
        // Starting needs at least one try. It unfreezes time, requests the first spawn and saves
        // the reduced count.
        if (tzcishu > 0)
        {
            Time.timeScale = 1;
            istoufang = true;
            tzcishu--;
            PlayerPrefs.SetInt("cishu", tzcishu);
            tiaozhanUI.SetActive(false);
            isstartgame = true;
        }
        else
        {
            BtnstartUI.text = string.Empty;
        }
        Audioyinyue.instence.Btnsheng();
    }

    public void UIchuxian()
    {
        // Invoke also counts scaled time, so the delay only runs down while time is moving.
        Invoke("yanchixia", 2);
    }

    void yanchixia()
    {
        beijingse.gameObject.SetActive(true);
        beijingse.Play("beijing3", 0, 0);
    }
    public void Zantingjian()
    {
        if (!isstartgame)
        {
            Time.timeScale = 0;
            zantingUI.SetActive(true);
            tiaozhanUI.SetActive(false);
        }
        else
        {
            Time.timeScale = 0;
            zantingUI.SetActive(true);
        }

       
        
        Audioyinyue.instence.Btnsheng();
    }
    public void JixuGame()
    {
        // Before the challenge starts, resuming keeps time frozen and returns to the start panel.
        if (!isstartgame)
        {
            Time.timeScale = 0;
            zantingUI.SetActive(false);
            tiaozhanUI.SetActive(true);
        }
        else
        {
            Time.timeScale = 1;
            zantingUI.SetActive(false);
        }
        
        Audioyinyue.instence.Btnsheng();
    }
    public void Fanhuigame()
    {
        beijing.gameObject.SetActive(true);

        PlayerPrefs.SetInt("backMenu", 1);
        StartCoroutine("Tuichu");
        Audioyinyue.instence.Btnsheng();
    }
}
