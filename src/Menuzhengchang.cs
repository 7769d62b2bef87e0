/*
 * Runs the HUD and flow of one runner level. Every frame it turns the farther runner's x position
 * into a percent of the distance from the start marker to the object tagged "win", and saves the
 * best percent per level in PlayerPrefs. It plays the countdown before BaseGameManager.startGame,
 * opens the result panel after a loss or a win, and handles revive, pause, shop, coin and tip UI.
 * Most state lives in PlayerPrefs keys such as "levleguanka", "jinbishu", "Fuel" and the saved
 * x/y/z revive point. Start only resets that point to 0, and the revive coroutines read it back. A
 * usual run goes Start, Kaishigame, then Ranliaobuzu/Shibaixianshi or ShengliGame, then
 * XianshiUIshuzi, yanchis and shijian, and optionally FuhuoBtbnds and fuhuozuizhong.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class Menuzhengchang : MonoBehaviour
{

    /// <summary>
    /// Update and the revive code index both 0 and 1, so the array needs at least two runners.
    /// Index 1 is switched on only from level 31.
    /// </summary>
    public Runner[] player;

    /// <summary>
    /// Local copy of the coin total stored under "jinbishu". It is reloaded from PlayerPrefs in
    /// Start, Bofangchengg and guanbishop, and written back whenever it changes.
    /// </summary>
    private int jinbishu;

    public Text jinbiTex;

    public Text jinbiTex2;

    /// <summary>
    /// Set in Awake, so if several instances exist, the last one to wake is the one other scripts
    /// reach.
    /// </summary>
    public static Menuzhengchang instece;

    public Text julis;

    public Image jindutiao;

    /// <summary>
    /// Position of whichever runner is farther along x, recomputed every Update.
    /// </summary>
    private Vector3 playerwenzhi;

    private Vector3 playerstartposss;

    private Vector3 winweizhi;

    public GameObject playerstartpos;

    private GameObject weizhis;

    /// <summary>
    /// Absolute x distance from the start marker to the win object. yifen is one percent of it. For
    /// example, start x 0 and win x 200 give zongchang 200 and yifen 2, so a runner at x 50 reads
    /// 25%.
    /// </summary>
    private float zongchang;

    private float yifen;

    public bool shuangplayer;


    /// <summary>
    /// Coins earned in this run, shown on the result panel. ShengliGame adds 300 to it on the first
    /// win of a level.
    /// </summary>
    public int bencijb;

    public Text bencijinbiTex;

    /// <summary>
    /// Names of Resources text assets that ReadALine picks a random line from, one for failures and
    /// one for wins.
    /// </summary>
    string filepath;
    string filepath2;

    public GameObject Winduihua;

    /// <summary>
    /// Small vertical offset added when a runner is placed back on the saved revive point.
    /// </summary>
    Vector3 juli = new Vector3(0, 0.055f, 0);
    Vector3 juli2 = new Vector3(0, 1f, 0);

    /// <summary>
    /// Start-time HUD anchor positions, restored by the revive coroutines so the HUD returns to
    /// where it began.
    /// </summary>
    Vector3 jindustarpos;
    Vector3 zantingpos;
    Vector3 jinbipos;
    Vector3 xinpos;

    /// <summary>
    /// Current progress as a rounded whole percent. Values of 100 or more count as a win in
    /// XianshiUIshuzi, RstartGame and shijian.
    /// </summary>
    int zuida;



    //============道数相关
    public Text tiaozhancishu;
    public Image daoshu;
    public Sprite tu1;
    public Sprite tu2;
    public Sprite tu3;
    public Animator tiaozhanami;
    public Animator daoshuani;
    /// <summary>
    /// Attempt count for the current level, stored under "tiaozhancishu" plus the level number.
    /// </summary>
    int tiaocishu;

    public GameObject startBtn;
    public GameObject startBtnJUMP;
    public GameObject cishucu;
    public GameObject cishubuzu;
    public GameObject shibaiUI;
    public Animator shibaiami;
    public Text gameJindu;
    public Text shuomings;
    public Image jindutiaos;
    public Image gaizhang;
    public Sprite win;
    public Sprite lose;
    public Sprite winen;
    public Sprite loseen;
    public Sprite winzhu;
    public Sprite lostzhu;
    public Image zhushenglostui;
    public Text tiaozhancoloren;
    public Text tiaozhancolorenzh;
    public Text tiaozhanshu;
    public Text jindushu;
    public Text levelguan;
    public Text shibaineirong;
    public Animator shibaiTex;
    public GameObject danmu;
    public GameObject fuhuoguang;
    public GameObject fuhuiUI;
    public GameObject fuhuoquedong3;
    public Text xiayiguan;
    public GameObject firstgameUI;
    public GameObject donghuaUIfirst;
    public Button zantingBtn;
    public Animator zantingami;
    public GameObject xin;
    public GameObject shu;
    public Transform shuPOS;
    public Image shu1;
    public Image guang;
    public Animator beijingse;
    public GameObject beijing;
    public GameObject DuihuaUI;
    public Text duihuaneirong;
    public GameObject shou;
    public Text amantalk;
    public GameObject dishudsadsa;
    public GameObject xinsd;
    public GameObject qiandsa;
    public GameObject anjiansdad;
    public GameObject zanting;
    public Transform jindu;
    public Transform zanting2;
    public Transform xin2;
    public Transform jinbi;
    public Transform jinduPOS;
    public Transform zantingxia;
    public Transform jinbixia;
    public Transform xinxia;

    void Awake()
    {
        // Publishes this component for static access before any Start runs.
        instece = this;

    }

    // Use this for initialization
    void Start()
    {
		// The per-level key is built by appending the level number, so each level keeps its own
		// attempt count.
		tiaocishu = PlayerPrefs.GetInt ("tiaozhancishu" + PlayerPrefs.GetInt ("levleguanka"));
        // Levels from 31 on use the second runner as well.
        if(PlayerPrefs.GetInt("levleguanka")>=31)
        {
            player[1].gameObject.SetActive(true);
        }


        // Clears the saved revive point. shijian treats an x of exactly 0 as "no checkpoint" and
        // then offers no revive button.
        PlayerPrefs.SetFloat("xzzuobiao", 0);
        PlayerPrefs.SetFloat("yzzuobiao", 0);
        PlayerPrefs.SetFloat("zzzuobiao", 0);
        playerstartposss = playerstartpos.transform.position;
        // Needs a GameObject tagged "win" in the scene, otherwise the .transform access throws.
        winweizhi = GameObject.FindWithTag("win").transform.position;
        zongchang = Mathf.Abs(winweizhi.x - playerstartposss.x);
        // The start marker and win object must sit at different x positions, because Update
        // divides by yifen.
        yifen = zongchang / 100;


        jinbishu = PlayerPrefs.GetInt("jinbishu");
        jinbiTex.text = jinbishu + "";

        beijing.SetActive(true);
        beijingse.Play("beijing", 0, 0);


        filepath = "amspeek";
        filepath2 = "amspeek2";

        // Caches HUD positions before anything moves them, so revive can snap them back.
        jindustarpos = jindu.position;
        zantingpos = zanting2.position;
        jinbipos = jinbi.position;
        xinpos = xin2.position;



        fuhuotex.text = "(" + PlayerPrefs.GetInt("Fuel") + ")";
    }

    IEnumerator Jianting()
    {
        // Each pass sets the panel to "has fuel" or "needs fuel" and updates the label. After 0.1
        // s it starts a fresh copy of itself and ends, so once started it keeps polling until the
        // coroutines on this object stop.
        if (PlayerPrefs.GetInt("Fuel") > 0)
        {
            cishucu.SetActive(true);
            cishubuzu.SetActive(false);
            shuomings.text =Language.Get("GAMELEVEL") + PlayerPrefs.GetInt("levleguanka");

        }
        else
        {
            cishucu.SetActive(false);
            cishubuzu.SetActive(true);
            shuomings.text = Language.Get("GAMELEVEL") + PlayerPrefs.GetInt("levleguanka")+Language.Get("ZUGOUXIN");
        }
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(Jianting());
    }


    void Update()
    {
        // Set every frame so the fail, pause and background animators keep playing while
        // Time.timeScale is 0 during pause.
        shibaiami.updateMode = AnimatorUpdateMode.UnscaledTime;
        zantingami.updateMode = AnimatorUpdateMode.UnscaledTime;
        beijingse.updateMode = AnimatorUpdateMode.UnscaledTime;

        // Both runners' transforms are read even when player[1] is inactive, so the lead goes to
        // whichever one has the larger x.
        if (player[0].transform.position.x > player[1].transform.position.x)
        {
            playerwenzhi = player[0].transform.position;
        }
        else
        {
            playerwenzhi = player[1].transform.position;
        }

        float juliss = Mathf.Abs(playerstartposss.x - playerwenzhi.x);

        // Example: juliss 37.6 with yifen 1 shows "38%". The fill amount uses the unrounded 0.376.
        julis.text = (juliss / yifen).ToString("0.") + "%";

        jindutiao.fillAmount = (juliss / yifen) / 100;

        // The "0." format rounds to a whole number string, and parsing it gives the integer
        // percent that the win checks and the saved best use.
        zuida = int.Parse((juliss / yifen).ToString("0."));

        // Only an improvement overwrites the stored best for this level, so replays never lower
        // it.
        if (zuida>PlayerPrefs.GetInt("wancheng"+PlayerPrefs.GetInt("levleguanka")))
        {
            PlayerPrefs.SetInt("wancheng" + PlayerPrefs.GetInt("levleguanka"), zuida);
        }


        // The second coin label mirrors the stored total each frame rather than the local
        // jinbishu.
        jinbiTex2.text = PlayerPrefs.GetInt("jinbishu") + "";

        fuhuotex.text = "(" + PlayerPrefs.GetInt("Fuel") + ")";
    }

    IEnumerator Tiaozhanxianshis()
    {
        // Pause is disabled for the whole countdown. The three digits each show for 0.8 s and fade
        // for 0.2 s with a tick sound, which takes 3 s before the attempt banner.
        zantingBtn.enabled = false;
        daoshu.sprite = tu3;
        daoshuani.Play("TiaoZhan",0,0);
        yield return new WaitForSeconds(0.8f);
        daoshuani.Play("TiaoZhanOUT", 0, 0);
        Audioyinyue.instence.Daoshu();
        yield return new WaitForSeconds(0.2f);
        daoshu.sprite = tu2;
        daoshuani.Play("TiaoZhan", 0, 0);
        yield return new WaitForSeconds(0.8f);
        daoshuani.Play("TiaoZhanOUT", 0, 0);
        Audioyinyue.instence.Daoshu();
        yield return new WaitForSeconds(0.2f);
        daoshu.sprite = tu1;
        daoshuani.Play("TiaoZhan", 0, 0);
        yield return new WaitForSeconds(0.8f);
        daoshuani.Play("TiaoZhanOUT", 0, 0);
        Audioyinyue.instence.Daoshu();
        yield return new WaitForSeconds(0.2f);
        daoshuani.gameObject.SetActive(false);

		// The count is reread and incremented here, so the banner includes this attempt. For
		// example, a stored 4 is saved and shown as 5.
		tiaocishu = PlayerPrefs.GetInt("tiaozhancishu" + PlayerPrefs.GetInt("levleguanka"));
        tiaocishu++;
		PlayerPrefs.SetInt("tiaozhancishu" + PlayerPrefs.GetInt("levleguanka"),tiaocishu);
		tiaozhancishu.text = Language.Get("BENLEVLECICHU")+tiaocishu;
        tiaozhanami.Play("TiaoZhan", 0, 0);
        yield return new WaitForSeconds(1f);
        tiaozhanami.Play("TiaoZhanOUT2", 0, 0);
        Audioyinyue.instence.Run();
        yield return new WaitForSeconds(0.2f);


		// The game starts only after the banner's 1 s hold and 0.2 s exit, about 4.2 s after
		// Kaishigame. Because WaitForSeconds uses scaled time, a pause would stretch this.
		BaseGameManager.startGame();

        tiaozhanami.gameObject.SetActive(false);
        zantingBtn.enabled = true;
    }





    public void Kaishigame()
    {
        startBtn.SetActive(false);

        // Started by name, so it can also be stopped by name.
        StartCoroutine("Tiaozhanxianshis");
        shou.SetActive(false);
    }


    public void KaishigameJump()
    {
        // The jump runs first. Setting JiaochenJump is deferred through Invoke, so it happens on a
        // later frame rather than in this same call.
        player[0].Tiaoyuezhixing2();
        Invoke("Ynachisds", 0.001f);
        startBtnJUMP.SetActive(false);
        Guanbishou();
    }



    /// <summary>
    /// Defers the revive confirmation by 0.05 s.
    /// </summary>
    public void Fuhuotiaoyue3()
    {
        Invoke("Yandsadsadsa", 0.05f);
    }

    void Yandsadsadsa()
    {
        // If runner 0 is active, the game restarts through BaseGameManager. Otherwise runner 1 is
        // made to jump.
        if (player[0].gameObject.activeSelf)
        {
            BaseGameManager.startGame();
        }
        else {
            player[1].Tiaoyuezhixing2();
        }

        fuhuoquedong3.SetActive(false);
        Guanbishou();
    }


    void Ynachisds()
    {
        player[0].JiaochenJump = true;
    }





    /// <summary>
    /// Opens the result panel at once when fuel runs out.
    /// </summary>
    public void Ranliaobuzu()
    {
        
        shibaiUI.SetActive(true);
        gameJindu.text =julis.text;
        shuomings.text = Language.Get("GAMEOVER");
        xiayiguan.text = Language.Get("RESTART");
        zantingBtn.enabled = false;
		bencijinbiTex.text = bencijb + "";
		amanTalks (false);
        // XianshiUIshuzi then overwrites shuomings, gameJindu and bencijinbiTex. The final panel
        // shows the level label, the attempt count and "X" plus the coins.
        XianshiUIshuzi();
    }




    /// <summary>
    /// Fills the result panel. The stamp and banner sprites come from the language ("ZH" or any
    /// other) and from whether zuida reached 100. Win colors are light blue text with an orange
    /// bar, and loss colors are black text with a grey bar.
    /// </summary>
    void XianshiUIshuzi()
    {
        shuomings.text = Language.Get("GAMELEVEL") + PlayerPrefs.GetInt("levleguanka");
        gameJindu.text =tiaocishu + "";
		bencijinbiTex.text = "X"+bencijb;


        // Only the non-ZH branches change which of the two banner texts is active. The ZH branch
        // leaves their active states as they were.
        if (PlayerPrefs.GetString("YUYAN").Equals("ZH"))
        {
            if (zuida >= 100) {
                gaizhang.sprite = win;
                zhushenglostui.sprite = winzhu;

				tiaozhancoloren.color = new Color(190 / 255f, 240 / 255f, 255 / 255f, 1);
                tiaozhancolorenzh.color = new Color(190 / 255f, 240 / 255f, 255 / 255f, 1);
				gameJindu.color = new Color(190 / 255f, 240 / 255f, 255 / 255f, 1);
				bencijinbiTex.color = new Color(190 / 255f, 240 / 255f, 255 / 255f, 1);
				jindutiaos.color = new Color(255 / 255f, 185 / 255f, 0 / 255f, 1);
            }
            else
            {
                gaizhang.sprite = lose;
                zhushenglostui.sprite = lostzhu;
                tiaozhancoloren.color = Color.black;
                tiaozhancolorenzh.color = Color.black;
                gameJindu.color = Color.black;
                bencijinbiTex.color = Color.black;
                jindutiaos.color = new Color(112 / 255f, 126 / 255f, 143 / 255f, 1);
            }
        }
        else
        {
            if (zuida >= 100)
            {
                gaizhang.sprite = winen;
                zhushenglostui.sprite = winzhu;
                tiaozhancoloren.color = new Color(190 / 255f, 240 / 255f, 255 / 255f, 1);
                tiaozhancolorenzh.color = new Color(190 / 255f, 240 / 255f, 255 / 255f, 1);
				gameJindu.color = new Color(190 / 255f, 240 / 255f, 255 / 255f, 1);
				bencijinbiTex.color = new Color(190 / 255f, 240 / 255f, 255 / 255f, 1);
				jindutiaos.color = new Color(255 / 255f, 185 / 255f, 0 / 255f, 1);
                tiaozhancoloren.gameObject.SetActive(true);
                tiaozhancolorenzh.gameObject.SetActive(false);
            }
            else
            {
                gaizhang.sprite = loseen;
                zhushenglostui.sprite = lostzhu;
                tiaozhancoloren.color = Color.black;
                tiaozhancolorenzh.color = Color.black;
                gameJindu.color = Color.black;
                bencijinbiTex.color = Color.black;
                jindutiaos.color = new Color(112/255f, 126 / 255f, 143 / 255f, 1);
                tiaozhancoloren.gameObject.SetActive(true);
                tiaozhancolorenzh.gameObject.SetActive(false);
            }
        }
        // Animates the progress bar from 0 to the reached percent. yanchis then chains into
        // shijian, which reveals the buttons.
        StartCoroutine(yanchis(jindushu, 0, zuida));
    }

    /// <summary>
    /// Waits one second, then animates over about half a second, since bili grows by twice the frame
    /// time. The fill is rounded to a whole percent; for example, at bili 0.5 with b 80 it shows
    /// "40%" and a fill of 0.4. The tick sound plays on every frame, and shijian starts once the
    /// loop ends.
    /// </summary>
    IEnumerator yanchis(Text tex, int a, int b)
    {
        yield return new WaitForSeconds(1f);
        float bili = 0;
        while (bili < 1)
        {

            // On the last frame bili can pass 1. Mathf.Lerp clamps its t, so the shown value stops
            // at b.
            bili += Time.deltaTime * 2;
            string xianshi = Mathf.Lerp(a, b, bili).ToString("0.") + "%";
            jindutiaos.fillAmount = (int.Parse(Mathf.Lerp(a, b, bili).ToString("0.")) / 100f);
            tex.text = xianshi;
            Audioyinyue.instence.UIyixniao(3);
            yield return 1;
        }
        StartCoroutine("shijian");
    }




    public void Shibaixianshi()
    {
       
        // Unlike Ranliaobuzu, this shows the result panel after a delay chosen in Ynachidsass.
        StartCoroutine("Ynachidsass");
    }

    /// <summary>
    /// linenumber is 1-based, and 0 returns an empty string. The asset is loaded and split on every
    /// call. A value above the line count throws. With Windows line endings, each line keeps its
    /// trailing '\r'.
    /// </summary>
    private string ReadALine(string FileName, int linenumber)
    {
        TextAsset textas = Resources.Load(FileName) as TextAsset;

        string[] lineArray = textas.text.Split('\n');
        if (linenumber == 0) return string.Empty;
        return lineArray[linenumber - 1];
    }


    IEnumerator Siwangxiaozi(string path)
    {
        // The integer Random.Range excludes its upper bound. The "amspeek" file must have at least
        // 13 lines and any other file at least 14.
        if(path.Equals("amspeek"))
        {
            shibaineirong.text = ReadALine(path, Random.Range(1, 14));
        }
        else
        {
            shibaineirong.text = ReadALine(path, Random.Range(1, 15));
        }
        shibaiTex.Play("TiaoZhan", 0, 0);
        // The quote stays up for 3 s, matching the 3 s wait in the case that starts it.
        yield return new WaitForSeconds(3f);
        shibaiTex.Play("TiaoZhanOUT2", 0, 0);

    }



    IEnumerator Ynachidsass()
    {
        // The integer Random.Range(1,4) returns 1, 2 or 3. Cases 1 and 2 wait 2 s, and case 3 may
        // show a quote and waits 3 s. All of them then fill the panel the same way.
        int suiji = Random.Range(1,4);
        switch(suiji)
        {
            case 0:danmu.SetActive(true);
                danmu.GetComponent<DanmuCon>().Kaishidanmu();
                yield return new WaitForSeconds(5f);
                shibaiUI.SetActive(true);
                gameJindu.text = julis.text;
                shuomings.text = Language.Get("GAMEOVER");
                xiayiguan.text = Language.Get("RESTART");
                zantingBtn.enabled = false;
				bencijinbiTex.text = bencijb + "";
				amanTalks (false);
                XianshiUIshuzi();
                break;
            case 1:
                yield return new WaitForSeconds(2f);
                shibaiUI.SetActive(true);
                gameJindu.text = julis.text;
                shuomings.text = Language.Get("GAMEOVER");
                xiayiguan.text = Language.Get("RESTART");
				zantingBtn.enabled = false;
				bencijinbiTex.text = bencijb + "";
				bencijinbiTex.text = bencijb+ "";
				amanTalks (false);
                XianshiUIshuzi();
                break;
            case 2:
                yield return new WaitForSeconds(2f);
                shibaiUI.SetActive(true);
                gameJindu.text = julis.text;
                shuomings.text = Language.Get("GAMEOVER");
                xiayiguan.text = Language.Get("RESTART");
				zantingBtn.enabled = false;
				bencijinbiTex.text = bencijb + "";
                amanTalks(false);
                XianshiUIshuzi();
                break;
            case 3:
                // The quote popup appears only when the language is ZH, but the 3 s wait happens
                // in both languages.
                if(PlayerPrefs.GetString("YUYAN").Equals("ZH"))
                {
                    StartCoroutine("Siwangxiaozi", filepath);
                }
                yield return new WaitForSeconds(3f);
                shibaiUI.SetActive(true);
                gameJindu.text = julis.text;
                shuomings.text = Language.Get("GAMEOVER");
                xiayiguan.text = Language.Get("RESTART");
                zantingBtn.enabled = false;
				bencijinbiTex.text = bencijb + "";
                amanTalks(false);
				XianshiUIshuzi();

                break;
        }

    }



    



    /// <summary>
    /// Brings a disabled runner back for the revive dialog. A light beam descends on the runner,
    /// the runner is set IDLE and floated up, and then the revive UI opens.
    /// </summary>
    IEnumerator Fuhuofangfa()
    {

        zantingBtn.enabled = false;
        if (!player[0].enabled)
        {
            player[0].enabled = true;
            player[0].winjump = false;
            // fisfangjump scales the beam's start height. With 1, it starts 23 above the camera,
            // flipped to point down. With another value, the height is mirrored. For example,
            // camera y 5 and fisfangjump -1 give -28.
            if (player[0].fisfangjump == 1)
            {
                fuhuoguang.transform.position = new Vector3(player[0].transform.position.x, (GameObject.Find("Camera").transform.position.y + 23f) * player[0].fisfangjump, fuhuoguang.transform.position.z) - juli;
                fuhuoguang.transform.rotation = Quaternion.Euler(180, 0, 0);
            }
            else
            {
                fuhuoguang.transform.position = new Vector3(player[0].transform.position.x, (GameObject.Find("Camera").transform.position.y + 23f) * player[0].fisfangjump, fuhuoguang.transform.position.z) - juli;
                fuhuoguang.transform.rotation = Quaternion.Euler(0, 0, 0);
            }

            fuhuoguang.MoveTo(new Vector3(fuhuoguang.transform.position.x, GameObject.Find("Camera").transform.position.y, fuhuoguang.transform.position.z), 2f, 0, EaseType.easeInCubic);
            yield return new WaitForSeconds(2);
            player[0].m_state = Runner.State.IDLE;
            player[0].transform.FindChild("Runner").gameObject.SetActive(true);
            player[0].transform.FindChild("houlou").gameObject.SetActive(false);
            // The wings child is shown only once "tiaoyueli" reaches 10.
            if (PlayerPrefs.GetInt("tiaoyueli") >= 10)
            {
                player[0].transform.FindChild("Runner/GameObject/stickman/chibang").gameObject.SetActive(true);
            }
			player[0].gameObject.MoveTo(new Vector3(player[0].gameObject.transform.position.x, GameObject.Find("Camera").transform.position.y+3f, player[0].gameObject.transform.position.z), 2f, 0, EaseType.linear);
        }
        else if (!player[1].enabled)
        {
            player[1].enabled = true;
            fuhuoguang.transform.position = new Vector3(player[1].transform.position.x, fuhuoguang.transform.position.y, fuhuoguang.transform.position.z)- juli;
			fuhuoguang.MoveTo(new Vector3(fuhuoguang.transform.position.x, 0, fuhuoguang.transform.position.z), 2f, 0, EaseType.easeInCubic);
            yield return new WaitForSeconds(2);
            player[1].m_state = Runner.State.IDLE;
            player[1].transform.FindChild("Runner").gameObject.SetActive(true);

			player[1].gameObject.MoveTo(new Vector3(player[1].gameObject.transform.position.x, 3, player[1].gameObject.transform.position.z), 2f, 0, EaseType.linear);
        }

        fuhuiUI.transform.localScale = new Vector3(1, 1, 1);
        fuhuiUI.SetActive(true);
        // The dialog scale is reset to 1 before activation so its own open animation starts from
        // full size.
        fuhuiUI.GetComponent<DuihuaKuangUI>().Fuhuokaishi();
    }


    


    public void KaishifiuhuoBtn()
    {
        // Stopping by name first means repeated taps restart the sequence instead of running
        // parallel copies.
        StopCoroutine("Quedingfuhuo");
        StartCoroutine("Quedingfuhuo");
    }


    IEnumerator Quedingfuhuo()
    {
        jindu.position = jindustarpos;
        zanting2.position = zantingpos;
        xin2.position = xinpos;
        jinbi.position = jinbipos;

        // This branch tests the CharacterController rather than the Runner component to find the
        // runner to revive.
        if (!player[0].GetComponent<CharacterController>().enabled)
        {


            // The beam and runner leave upward when fisfangjump is 1 and downward otherwise, over
            // 1 s.
            if (player[0].fisfangjump == 1)
            {
                fuhuoguang.MoveTo(new Vector3(fuhuoguang.transform.position.x, GameObject.Find("Camera").transform.position.y + 23f, fuhuoguang.transform.position.z), 1f, 0, EaseType.easeOutCubic);
                player[0].gameObject.MoveTo(new Vector3(player[0].gameObject.transform.position.x, GameObject.Find("Camera").transform.position.y + 20f, player[0].gameObject.transform.position.z), 1f, 0, EaseType.easeOutCubic);
            }
            else
            {
                fuhuoguang.MoveTo(new Vector3(fuhuoguang.transform.position.x, GameObject.Find("Camera").transform.position.y - 23f, fuhuoguang.transform.position.z), 1f, 0, EaseType.easeOutCubic);
                player[0].gameObject.MoveTo(new Vector3(player[0].gameObject.transform.position.x, GameObject.Find("Camera").transform.position.y - 20f, player[0].gameObject.transform.position.z), 1f, 0, EaseType.easeOutCubic);
            }
            yield return new WaitForSeconds(1.3f);
            // Camera offset comes from the saved y. Above 10 it is 16, below -5 it is -16, and
            // otherwise 0. For example, a saved y of 12 gives zhengfu 16.
            if (PlayerPrefs.GetFloat("yzzuobiao") > 10)
            {
                GameObject.Find("Camera").GetComponent<FollowPlayer>().zhengfu =4*4;
            }
            else if (PlayerPrefs.GetFloat("yzzuobiao") < -5)
            {
                GameObject.Find("Camera").GetComponent<FollowPlayer>().zhengfu = 4 * -4;
            }
            else
            {
                GameObject.Find("Camera").GetComponent<FollowPlayer>().zhengfu = 0;
            }
            // The runner is parked 20 above the saved point and the beam 23 above it pointing
            // down. The beam then drops to camera height before the runner is placed on the point
            // itself.
            player[0].gameObject.transform.position = new Vector3(PlayerPrefs.GetFloat("xzzuobiao"), PlayerPrefs.GetFloat("yzzuobiao") + 20, player[0].gameObject.transform.position.z) + juli;
            fuhuoguang.transform.position = new Vector3(PlayerPrefs.GetFloat("xzzuobiao"), PlayerPrefs.GetFloat("yzzuobiao") + 23, fuhuoguang.transform.position.z);
            fuhuoguang.transform.rotation = Quaternion.Euler(180, 0, 0);
            yield return new WaitForSeconds(1f);
            fuhuoguang.MoveTo(new Vector3(PlayerPrefs.GetFloat("xzzuobiao"), GameObject.Find("Camera").transform.position.y, fuhuoguang.transform.position.z), 0.25f, 0, EaseType.easeInCubic);
            yield return new WaitForSeconds(1f);
            player[0].gameObject.transform.position = new Vector3(PlayerPrefs.GetFloat("xzzuobiao"), PlayerPrefs.GetFloat("yzzuobiao"), PlayerPrefs.GetFloat("zzzuobiao")) + juli;
            // A Y rotation of 90 faces the runner along the run direction.
            player[0].transform.rotation = Quaternion.Euler(0, 90, 0);
            fuhuoguang.MoveTo(new Vector3(PlayerPrefs.GetFloat("xzzuobiao"), GameObject.Find("Camera").transform.position.y+23f, PlayerPrefs.GetFloat("zzzuobiao")), 0.25f, 0, EaseType.easeInCubic);
            yield return new WaitForSeconds(0.5f);

            // Both branches cycle the controller off and on with stepOffset 0.3. The else branch
            // also resets fisfangjump to 1, so the revived runner always leaves in that state.
            if (player[0].fisfangjump == 1)
            {
                player[0].GetComponent<CharacterController>().stepOffset = 0.3f;
                player[0].GetComponent<CharacterController>().enabled = false;
                player[0].GetComponent<CharacterController>().enabled = true;
                print("=============111");
            }
            else
            {
                player[0].fisfangjump = 1;
                player[0].GetComponent<CharacterController>().stepOffset = 0.3f;
                player[0].GetComponent<CharacterController>().enabled = false;
                player[0].GetComponent<CharacterController>().enabled = true;
                print("=============2222");
            }

            yield return new WaitForSeconds(0.1f);
            player[0].transform.FindChild("houlou").gameObject.SetActive(true);
            fuhuoquedong3.SetActive(true);
            // winjump and the pause button are restored only after the controller is back on.
            player[0].winjump = true;
            fuhuiUI.SetActive(false);
            zantingBtn.enabled = true;
        }
        else if (!player[1].GetComponent<CharacterController>().enabled)
        {
            fuhuoguang.MoveTo(new Vector3(fuhuoguang.transform.position.x, 23f, fuhuoguang.transform.position.z), 1f, 0, EaseType.easeOutCubic);
            player[1].gameObject.MoveTo(new Vector3(player[1].gameObject.transform.position.x,10, player[1].gameObject.transform.position.z), 1f, 0, EaseType.easeOutCubic);

            yield return new WaitForSeconds(1);
            player[1].gameObject.transform.position = new Vector3(PlayerPrefs.GetFloat("xzzuobiao"), 10f, player[1].gameObject.transform.position.z);
            fuhuoguang.transform.position = new Vector3(player[1].transform.position.x, fuhuoguang.transform.position.y, fuhuoguang.transform.position.z);

            yield return new WaitForSeconds(1);

            fuhuoguang.MoveTo(new Vector3(fuhuoguang.transform.position.x, 0, fuhuoguang.transform.position.z), 1f, 0, EaseType.easeInCubic);
            yield return new WaitForSeconds(1);
            player[1].gameObject.transform.position = new Vector3(PlayerPrefs.GetFloat("xzzuobiao"), PlayerPrefs.GetFloat("yzzuobiao"), PlayerPrefs.GetFloat("zzzuobiao"));
            // The beam is detached from any parent before its last move, so that move is in world
            // space.
            fuhuoguang.transform.SetParent(null);
            fuhuoguang.MoveTo(new Vector3(PlayerPrefs.GetFloat("xzzuobiao"), 23, PlayerPrefs.GetFloat("zzzuobiao")), 0.5f, 0, EaseType.easeOutCubic);
            yield return new WaitForSeconds(0.5f);
            player[1].GetComponent<CharacterController>().enabled = true;

            fuhuoquedong3.SetActive(true);

            fuhuiUI.SetActive(false);
        }
    }


    public void FanhuiMenu()
    {
		// Only stores the flag and plays the "beijing2" transition. No scene load happens in this
		// method.
		PlayerPrefs.SetInt("backMenu", 1);
		beijing.gameObject.SetActive(true);
		beijingse.Play("beijing2", 0, 0);
        Audioyinyue.instence.Btnsheng();
    }

    public void RstartGame()
    {
        // A reached 100% flags "xiayiguan" and uses the "beijing2" transition. Otherwise
        // "beijing3" is played.
        if (zuida >= 100)
        {
            PlayerPrefs.SetInt("xiayiguan", 1);
            beijing.SetActive(true);
            beijingse.Play("beijing2", 0, 0);
        }
        else
        {
            beijing.SetActive(true);
            beijingse.Play("beijing3", 0, 0);

        }
        Audioyinyue.instence.Btnsheng();

    }



    public void FirstLevelWin()
    {
        firstgameUI.SetActive(true);
    }



    public void ShengliGame()
    {
        firstgameUI.SetActive(false);

        // The 300-coin bonus and first-win animation happen once per level, guarded by the
        // "First-JL" plus level key.
        if (PlayerPrefs.GetInt("First-JL" + PlayerPrefs.GetInt("levleguanka")) == 0)
        {
            donghuaUIfirst.SetActive(true);
            PlayerPrefs.SetInt("First-JL" + PlayerPrefs.GetInt("levleguanka"), 1);
            bencijb += 300;
        }

        // Started by name. It fills the result panel with win texts after a delay.
        StartCoroutine("wingameUI");

        Audioyinyue.instence.Btnsheng();
    }

    IEnumerator wingameUI()
    {

        // The integer Random.Range(1,3) returns 1 or 2. Case 1 waits 2 s, and case 2 may show a
        // quote from the second file and waits 3 s.
        int suiji = Random.Range(1, 3);
        switch (suiji)
        {
            case 0:
                danmu.SetActive(true);
                danmu.GetComponent<DanmuCon>().WinKaishidanmu();
                yield return new WaitForSeconds(5f);
                shibaiUI.SetActive(true);
                gameJindu.text = julis.text;
                shuomings.text = Language.Get("GAMEOVER");
                xiayiguan.text = Language.Get("NEXTLEVEL");
                zantingBtn.enabled = false;
				bencijinbiTex.text = bencijb + "";
                amanTalks(true);
                zantingBtn.enabled = false;
                XianshiUIshuzi();
                break;
            case 1:
                yield return new WaitForSeconds(2f);
                shibaiUI.SetActive(true);
                gameJindu.text = julis.text;
                shuomings.text = Language.Get("GAMEOVER");
                xiayiguan.text = Language.Get("NEXTLEVEL");
                zantingBtn.enabled = false;
                bencijinbiTex.text = bencijb + "";
                amanTalks(true);
                zantingBtn.enabled = false;
                XianshiUIshuzi();
                break;
            case 2:
                if (PlayerPrefs.GetString("YUYAN").Equals("ZH"))
                {
                        StartCoroutine("Siwangxiaozi", filepath2);
                }
                yield return new WaitForSeconds(3f);
                shibaiUI.SetActive(true);
                gameJindu.text = julis.text;
                shuomings.text = Language.Get("GAMEOVER");
                xiayiguan.text = Language.Get("NEXTLEVEL");
                zantingBtn.enabled = false;
				bencijinbiTex.text = bencijb + "";
                amanTalks(true);
                zantingBtn.enabled = false;
                XianshiUIshuzi();
                break;
        }

    }


    public void Zantingfang()
    {
        // A timeScale of 0 also freezes every WaitForSeconds in this class, so countdowns and
        // revives stall until Guanbizanting sets it back to 1.
        Time.timeScale = 0f;
        zantingami.Play("PauseIn", 0, 0);
        zantingBtn.enabled = false;
        Audioyinyue.instence.Btnsheng();
    }
    public void Guanbizanting()
    {
        Time.timeScale = 1;
        zantingami.Play("Pause", 0, 0);
        zantingBtn.enabled = true;
        Audioyinyue.instence.Btnsheng();
    }





    public void Jinbipao()
    {
        StartCoroutine("Xindonghua");
    }


    IEnumerator Xindonghua()
    {
        // Each call adds one coin and saves it immediately, before the animation.
        jinbishu++;
        PlayerPrefs.SetInt("jinbishu",jinbishu);
        jinbiTex.text = jinbishu+"";

        // A punch effect: the heart scales to 1.3, 0.9, 1.2 and back to 1, each step 0.1 s.
        xin.ScaleTo(new Vector3(1.3f, 1.3f, 1.3f), 0.1f, 0, EaseType.linear);
        yield return new WaitForSeconds(0.1f);
        xin.ScaleTo(new Vector3(0.9f, 0.9f, 0.9f), 0.1f, 0, EaseType.linear);
        yield return new WaitForSeconds(0.1f);
        xin.ScaleTo(new Vector3(1.2f, 1.2f, 1.2f), 0.1f, 0, EaseType.linear);
        yield return new WaitForSeconds(0.1f);
        xin.ScaleTo(new Vector3(1f, 1f, 1f), 0.1f, 0, EaseType.linear);
    }








    public void ShuMove()
    {

        Audioyinyue.instence.Shuyefang();
        StartCoroutine("shuyundong");

    }
    IEnumerator shuyundong()
    {
        // The object flies to shuPOS in 0.5 s and then grows to 3x over 2 s. The fade starts 1.7 s
        // in, so the growth is still running while alpha falls.
        shu.SetActive(true);
        shu.MoveTo(shuPOS.position, 0.5f, 0, EaseType.linear);
        yield return new WaitForSeconds(0.7f);
        shu.ScaleTo(new Vector3(3f, 3f, 3f), 2, 0, EaseType.linear);
        yield return new WaitForSeconds(1f);


        float ap = 1;
        // Alpha drops by the frame time, so the fade lasts about one second of scaled time.
        while (ap > 0)
        {
            ap -= Time.deltaTime;
            shu1.color = new Color(255/255f, 255/255f, 255/255f, ap);
            guang.color = new Color(255 / 255f, 255 / 255f, 0.77f, ap);
            yield return 1;
        }


        // Scale and alpha are restored before hiding, so the next ShuMove starts from the normal
        // look.
        shu.transform.localScale = new Vector3(1, 1, 1);

        shu1.color = new Color(255 / 255f, 255 / 255f, 255 / 255f, 1);
        guang.color = new Color(255 / 255f, 255 / 255f, 0.77f, 1);

        shu.SetActive(false);
    }





    public void FanhuiJianshen()
    {
        // Sets a flag and plays the transition. No scene is loaded here.
        PlayerPrefs.SetInt("isexittili", 1);

        beijing.SetActive(true);
        beijingse.Play("beijing2", 0, 0);
        Audioyinyue.instence.Btnsheng();
    }



    public void FanhuiShop()
    {
        // Same as FanhuiJianshen but with the shop flag.
        PlayerPrefs.SetInt("isexittilishop", 1);
        beijing.SetActive(true);
        beijingse.Play("beijing2", 0, 0);
        Audioyinyue.instence.Btnsheng();
    }





    /// <summary>
    /// Levels 11 and 14 to 20 hide the tip and hand and run a dialog coroutine found on the object
    /// named "duihua". Any other level shows the tip box with the pointing hand.
    /// </summary>
    public void Duihuakuang(int level)
    {
        if (level == 11)
        {
            DuihuaUI.SetActive(false);
            shou.SetActive(false);
            // The dialog coroutine runs on this component, so it stops if this object is disabled.
            StartCoroutine(GameObject.Find("duihua").GetComponent<Shengliduihua>().StartGameduihua());
        }
        else if (level == 14)
        {
            DuihuaUI.SetActive(false);
            shou.SetActive(false);
            StartCoroutine(GameObject.Find("duihua").GetComponent<Shengliduihua>().FandDidi1());
        }
        else if (level == 15)
        {
            DuihuaUI.SetActive(false);
            shou.SetActive(false);
            StartCoroutine(GameObject.Find("duihua").GetComponent<Shengliduihua>().FandDidi2());
        }
        else if (level == 16)
        {
            DuihuaUI.SetActive(false);
            shou.SetActive(false);
            StartCoroutine(GameObject.Find("duihua").GetComponent<Shengliduihua>().FandDidi3());
        }
        else if (level == 17)
        {
            DuihuaUI.SetActive(false);
            shou.SetActive(false);
            StartCoroutine(GameObject.Find("duihua").GetComponent<Shengliduihua>().FandDidi4());
        }
        else if (level == 18)
        {
            DuihuaUI.SetActive(false);
            shou.SetActive(false);
            StartCoroutine(GameObject.Find("duihua").GetComponent<Shengliduihua>().FandDidi5());
        }
        else if (level == 19)
        {
            DuihuaUI.SetActive(false);
            shou.SetActive(false);
            StartCoroutine(GameObject.Find("duihua").GetComponent<Shengliduihua>().FandDidi6());
        }
        else if (level == 20)
        {
            DuihuaUI.SetActive(false);
            shou.SetActive(false);
            StartCoroutine(GameObject.Find("duihua").GetComponent<Shengliduihua>().FandDidi7());
        }
        else
        {
            DuihuaUI.SetActive(true);
            shou.SetActive(true);
        }

        // From level 12 the tip keys are one behind the level (12 gives TIP011), because level 11
        // has no tip. Levels above 13 keep whatever text was already there.
        switch (level)
        {
            case 1: duihuaneirong.text = Language.Get("TIP001"); break;
            case 2: duihuaneirong.text = Language.Get("TIP002"); break;
            case 3: duihuaneirong.text = Language.Get("TIP003"); break;
            case 4: duihuaneirong.text = Language.Get("TIP004"); break;
            case 5: duihuaneirong.text = Language.Get("TIP005"); break;
            case 6: duihuaneirong.text = Language.Get("TIP006"); break;
            case 7: duihuaneirong.text = Language.Get("TIP007"); break;
            case 8: duihuaneirong.text = Language.Get("TIP008"); break;
            case 9: duihuaneirong.text = Language.Get("TIP009"); break;
            case 10: duihuaneirong.text = Language.Get("TIP010"); break;
            case 11: break;
            case 12: duihuaneirong.text = Language.Get("TIP011"); break;
            case 13: duihuaneirong.text = Language.Get("TIP012"); break;

        }
    }



    public void Guanbishou()
    {
        DuihuaUI.SetActive(false);
        shou.SetActive(false);

    }



    public void amanTalks(bool iswin)
    {
        if(iswin)
        {
            // Both branches draw from the same three keys. The integer Random.Range(0,3) yields 0,
            // 1 or 2.
            switch (Random.Range(0, 3))
            {
                case 0: amantalk.text = Language.Get("TIP013"); break;
                case 1: amantalk.text = Language.Get("TIP014"); break;
                case 2: amantalk.text =Language.Get("TIP015"); break;
            }
        }
        else
        {
            switch (Random.Range(0, 3))
            {
                case 0: amantalk.text = Language.Get("TIP013"); break;
                case 1: amantalk.text = Language.Get("TIP014"); break;
                case 2: amantalk.text = Language.Get("TIP015"); break;
            }
        }
    }

    public void Bxiaohdisa()
    {
        
    }






    public void Fenxiangfa()
    {
        Tongji.instence.Fenxiang();
    }

    public void FenxiangOver()
    {
        fenxiangBtn.SetActive(false);
    }



    public Text fenxianghua;
    void shuo()
    {
        // Sets the share prompt to one of five fixed Chinese lines, chosen by the integer
        // Random.Range(0,5).
        switch (Random.Range(0, 5))
        {
            case 0: fenxianghua.text = "如果你觉得好玩，就分享给好友吧。奖励金币哦！"; break;
            case 1: fenxianghua.text = "让更多的朋友一起帮助阿蛮找弟弟。拿金币奖励！"; break;
            case 2: fenxianghua.text = "召唤好友一起来吧。拿奖励金币哦！"; break;
            case 3: fenxianghua.text = "你的肯定是对我们最大的支持。拿奖励金币哦！"; break;
            case 4: fenxianghua.text = "好的游戏，不应埋没，分享出去。拿奖励金币哦！"; break;
        }
    }






    public GameObject fenxiangBtn;
    public GameObject shipinbofang;
    public Text shipintext;
    int shipincishu;
    public Text fuhuotex;

    public GameObject shopBtn;
    public GameObject fuhuoBtn;
    public GameObject shipinanniu;
    public GameObject fenxiangBtn2;

    public GameObject fanhuiBtns;
    public GameObject fanhuiBtns2;

    public GameObject RestartBtn;
    public GameObject RestartBtn2;

    public void BofangBt()
    {
    }

    public void Bofangchengg()
    {
        // Rereads the stored total before adding 2000, so any other changes to it are kept.
        jinbishu = PlayerPrefs.GetInt("jinbishu");
        jinbishu = jinbishu + 2000;
        PlayerPrefs.SetInt("jinbishu", jinbishu);

        // shipincishu is loaded in shijian, so this relies on that having run. An exact 0 sets
        // "shipinbofang", which makes shijian hide the video button.
        shipincishu--;
        PlayerPrefs.SetInt("shipincishu", shipincishu);
        shipintext.text = Language.Get("SHIPIN") + "(" + shipincishu + ")";

        if (shipincishu == 0)
        {
            PlayerPrefs.SetInt("shipinbofang", 1);
        }
        shipinbofang.SetActive(false);
    }

    public GameObject shop;
    public Animator shopami;
    public Scrollbar shopvaule;

    public void FuhuoBtbnds()
    {
        // With fuel, one unit is spent and saved, all result buttons are hidden and the revive
        // runs. Without fuel, the shop opens instead.
        if(PlayerPrefs.GetInt("Fuel")>0)
        {
            TestTime.instence.DecreaseFuel(false);
            TestTime.instence.Saves();
            fuhuotex.text = "(" + PlayerPrefs.GetInt("Fuel") + ")";

            fanhuiBtns.SetActive(false);
            RestartBtn.SetActive(false);
            fuhuoBtn.SetActive(false);

            fanhuiBtns2.SetActive(false);
            RestartBtn2.SetActive(false);
            fenxiangBtn.SetActive(false);
            shipinbofang.SetActive(false);

            StartCoroutine("fuhuozuizhong");
        }
        else
        {
            Openshop();
        }

        Audioyinyue.instence.Btnsheng();
    }


    IEnumerator fuhuozuizhong()
    {

        // Both runners are re-enabled and their death flags cleared. Runner 1 is switched off here
        // and turned back on later only from level 31.
        shibaiUI.SetActive(false);
        zantingBtn.enabled = false;
        if (!player[0].enabled)
        {
            player[0].enabled = true;
            player[0].winjump = false;
        }
        player[1].gameObject.SetActive(false);
        player[1].enabled = true;
        player[1].GetComponent<CharacterController>().stepOffset = 0.3f;
        player[1].GetComponent<CharacterController>().enabled = false;
        player[1].GetComponent<CharacterController>().enabled = true;
        player[1].transform.FindChild("Runner").gameObject.SetActive(true);
        player[1].transform.FindChild("houlou").gameObject.SetActive(true);
        player[0].GetComponent<Damagable>().issiwang = false;
        player[1].GetComponent<Damagable>().issiwang = false;


        // In the "JINBI" scene the HUD anchors are left where they are.
        if (Application.loadedLevelName.Equals("JINBI"))
        {

        }
        else
        {
            jindu.position = jindustarpos;
            zanting2.position = zantingpos;
            xin2.position = xinpos;
            jinbi.position = jinbipos;
        }

        // Same camera offset rule as in Quedingfuhuo: above 10 gives 16, below -5 gives -16,
        // otherwise 0.
        if (PlayerPrefs.GetFloat("yzzuobiao") > 10)
        {
			GameObject.Find ("Camera").GetComponent<FollowPlayer> ().zhengfu = 4 * 4;
        }
        else if (PlayerPrefs.GetFloat("yzzuobiao") < -5)
        {
			GameObject.Find("Camera").GetComponent<FollowPlayer>().zhengfu = 4*-4;
        }
        else
        {
            GameObject.Find("Camera").GetComponent<FollowPlayer>().zhengfu = 0;
        }

        // Runners are parked 20 above the saved point. The wings are shown or hidden from
        // "tiaoyueli" each time, so they match the current value.
        player[0].gameObject.transform.position = new Vector3(PlayerPrefs.GetFloat("xzzuobiao"), PlayerPrefs.GetFloat("yzzuobiao") + 20, player[0].gameObject.transform.position.z) + juli;
        player[0].m_state = Runner.State.IDLE;
        player[0].transform.FindChild("Runner").gameObject.SetActive(true);
        player[0].transform.FindChild("houlou").gameObject.SetActive(false);
        if (PlayerPrefs.GetInt("tiaoyueli") >= 10)
        {
            player[0].transform.FindChild("Runner/GameObject/stickman/chibang").gameObject.SetActive(true);
        }
        else
        {
            player[0].transform.FindChild("Runner/GameObject/stickman/chibang").gameObject.SetActive(false);
        }

        if(PlayerPrefs.GetInt("levleguanka")>=31)
        {
            player[1].gameObject.transform.position = new Vector3(PlayerPrefs.GetFloat("xzzuobiao"), PlayerPrefs.GetFloat("yzzuobiao") + 20, player[1].gameObject.transform.position.z) + juli;
            player[1].m_state = Runner.State.IDLE;
            player[1].transform.FindChild("Runner").gameObject.SetActive(true);
            player[1].transform.FindChild("houlou").gameObject.SetActive(false);
            if (PlayerPrefs.GetInt("tiaoyueli") >= 10)
            {
                player[1].transform.FindChild("Runner/GameObject/stickman/chibang").gameObject.SetActive(true);
            }
            else
            {
                player[1].transform.FindChild("Runner/GameObject/stickman/chibang").gameObject.SetActive(false);
            }
        }


        fuhuoguang.transform.position = new Vector3(PlayerPrefs.GetFloat("xzzuobiao"), PlayerPrefs.GetFloat("yzzuobiao") + 23, fuhuoguang.transform.position.z);
        fuhuoguang.transform.rotation = Quaternion.Euler(180, 0, 0);


        yield return new WaitForSeconds(1f);
        fuhuoguang.MoveTo(new Vector3(PlayerPrefs.GetFloat("xzzuobiao"), GameObject.Find("Camera").transform.position.y, fuhuoguang.transform.position.z), 0.25f, 0, EaseType.easeInCubic);
        yield return new WaitForSeconds(1f);
        player[0].gameObject.transform.position = new Vector3(PlayerPrefs.GetFloat("xzzuobiao"), PlayerPrefs.GetFloat("yzzuobiao"), PlayerPrefs.GetFloat("zzzuobiao")) + juli;
        player[0].transform.rotation = Quaternion.Euler(0, 90, 0);

        if (PlayerPrefs.GetInt("levleguanka") >= 31)
        {
            // The second runner lands 7.355 above the saved point rather than on it.
            player[1].gameObject.transform.position = new Vector3(PlayerPrefs.GetFloat("xzzuobiao"), PlayerPrefs.GetFloat("yzzuobiao") +7.355f, PlayerPrefs.GetFloat("zzzuobiao")) + juli;
            player[1].gameObject.SetActive(true);
            player[1].transform.rotation = Quaternion.Euler(0, 90, 0);
        }

        fuhuoguang.MoveTo(new Vector3(PlayerPrefs.GetFloat("xzzuobiao"), GameObject.Find("Camera").transform.position.y + 23f, PlayerPrefs.GetFloat("zzzuobiao")), 0.25f, 0, EaseType.easeInCubic);
        yield return new WaitForSeconds(0.5f);

        // Only runner 0's fisfangjump picks the branch. In the else branch, both runners are reset
        // to 1, and both controllers are cycled with stepOffset 0.3.
        if (player[0].fisfangjump == 1)
        {
            player[0].GetComponent<CharacterController>().stepOffset = 0.3f;
            player[0].GetComponent<CharacterController>().enabled = false;
            player[0].GetComponent<CharacterController>().enabled = true;

            player[1].GetComponent<CharacterController>().stepOffset = 0.3f;
            player[1].GetComponent<CharacterController>().enabled = false;
            player[1].GetComponent<CharacterController>().enabled = true;

            print("=============111");
        }
        else
        {
            player[0].fisfangjump = 1;
            player[0].GetComponent<CharacterController>().stepOffset = 0.3f;
            player[0].GetComponent<CharacterController>().enabled = false;
            player[0].GetComponent<CharacterController>().enabled = true;

            player[1].fisfangjump = 1;
            player[1].GetComponent<CharacterController>().stepOffset = 0.3f;
            player[1].GetComponent<CharacterController>().enabled = false;
            player[1].GetComponent<CharacterController>().enabled = true;
            print("=============2222");
        }

        yield return new WaitForSeconds(0.1f);
        player[0].transform.FindChild("houlou").gameObject.SetActive(true);
        fuhuoquedong3.SetActive(true);
        player[0].winjump = true;
        fuhuiUI.SetActive(false);
        zantingBtn.enabled = true;

        // Runner 1 gets its "houlou" child and winjump back only when it is in use.
        if (PlayerPrefs.GetInt("levleguanka") >= 31)
        {
            player[1].transform.FindChild("houlou").gameObject.SetActive(true);
            player[1].winjump = true;
        }
    }


    IEnumerator shijian()
    {
		
        yield return new WaitForSeconds(2f);
        // The share button appears only in ZH and only while "ISFenxiang" is 0. shuo picks its
        // text first.
        if (PlayerPrefs.GetString("YUYAN").Equals("ZH"))
        {
            if (PlayerPrefs.GetInt("ISFenxiang")==0)
            {
                shuo();
                fenxiangBtn.SetActive(true);
            }
            else
            {
                fenxiangBtn.SetActive(false);
            }
        }
        else
        {
            fenxiangBtn.SetActive(false);
        }
        shipincishu = PlayerPrefs.GetInt("shipincishu");
        // The video button stays available until Bofangchengg sets "shipinbofang".
        if (PlayerPrefs.GetInt("shipinbofang") == 0)
        {
            shipinbofang.SetActive(true);
            shipintext.text = Language.Get("SHIPIN") + "(" + shipincishu + ")";
        }
        else
        {
            shipinbofang.SetActive(false);
        }
        // No saved checkpoint (x exactly 0) or a finished level shows the second back/restart pair
        // without a revive button. Otherwise back, restart and revive are shown.
        if (PlayerPrefs.GetFloat("xzzuobiao") == 0||zuida>=100)
        {
            fanhuiBtns2.SetActive(true);
            RestartBtn2.SetActive(true);
            Audioyinyue.instence.UIyixniao(0);
        }
        else
        {
			
            fanhuiBtns.SetActive(true);
            RestartBtn.SetActive(true);
            fuhuoBtn.SetActive(true);
            Audioyinyue.instence.UIyixniao(0);
        }

    }


    public void Openshop()
    {
        shop.SetActive(true);
        // The scroll position is reset to 0 each time the shop opens.
        shopvaule.value = 0;
        shopami.Play("shopIN");
    }


    public void CloseShop()
    {
        StartCoroutine("guanbishop");  
    }

    IEnumerator guanbishop()
    {
        // The closing animation runs for 0.5 s before the shop is hidden. The coin label is then
        // reloaded from the stored total.
        shopami.Play("shop");
        yield return new WaitForSeconds(0.5f);
        shop.SetActive(false);
        jinbishu = PlayerPrefs.GetInt("jinbishu");
        jinbiTex.text = jinbishu + "";
    }
}
