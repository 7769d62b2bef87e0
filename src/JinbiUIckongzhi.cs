/*
 * Drives an in-level UI. It reads a coin total and an attempt count from PlayerPrefs. Each frame
 * it turns the player's distance from a start marker, measured against the distance to the object
 * tagged "win", into a percentage for a text, a fill image and the integer dushu. Kaishigame
 * spends one attempt and runs a countdown that ends in BaseGameManager.startGame(); with no
 * attempts left it opens the result panel at once. The result panel is styled by language and by
 * whether dushu reached 100, animates the percentage up from 0, then hands over to Jianting2 to
 * reveal the follow-up buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class JinbiUIckongzhi : MonoBehaviour
{
    /// <summary>
    /// Coin total loaded from the "jinbishu" key in Start; Xindonghua adds to it and writes it back
    /// to the same key.
    /// </summary>
    private int jinbishu;
    public Text jinbiTex;
    public Text julis;
    private Vector3 playerwenzhi;
    private Vector3 playerstartposss;
    private Vector3 winweizhi;
    public GameObject playerstartpos;
    public GameObject playerrenwu;
    private GameObject weizhis;
    /// <summary>
    /// Straight-line distance from the start marker to the win object, fixed once in Start; yifen
    /// is one percent of it and is the divisor for every progress value, so the two positions must
    /// differ.
    /// </summary>
    private float zongchang;
    private float yifen;
    public GameObject cishucu;
    public GameObject cishubuzu;
    public GameObject zhumen;
    /// <summary>
    /// Progress rounded to a whole percent and refreshed every frame; XianshiUIshuzi treats 100 or
    /// more as a win.
    /// </summary>
    private int dushu;
    public Image jindushuzi;
    public GameObject xin;
    public GameObject startBtn;
    public Text tiaozhancishu;
    public Animator tiaozhanami;
    public Animator daoshuci;
    public Image daosjiimag;
    public Sprite ci1;
    public Sprite ci2;
    public Sprite ci3;
    public GameObject shou;

    public Button zantingBtn;
    public GameObject zantingUI;
    public Animator zanting;
    public GameObject shibaiUI;
    public Animator shibaiami;
    public Text shjibai;
    public Text cishu;
    public Text bencijinbi;
    /// <summary>
    /// Shown as the reward on the result panel; the success path displays it plus 2000.
    /// </summary>
    public int bencijb;
    public Text jixuBTN;
    public GameObject chenggongUI;

    public GameObject donghuaUI;

    public Animator beijingse;
    public GameObject beijing;

    public Text amantalk;
    public Image jindutiaos;
    public Image gaizhang;
    public Sprite win;
    public Sprite lose;
    public Sprite winen;
    public Sprite loseen;
    public Sprite winzhu;
    public Sprite lostzhu;
    public Image zhushenglostui;

    public Text jindushu;
    public Text tiaozhancoloren;
    public Text tiaozhancolorenzh;

    public Transform jindu;
    public Transform zanting2;
    public Transform jinbi;
    public Transform jinduPOS;
    public Transform zantingxia;
    public Transform jinbixia;

    // Start is called before the first frame update
    void Start()
    {
        playerstartposss = playerstartpos.transform.position;
        // FindWithTag needs an active object tagged "win" in the scene when Start runs.
        winweizhi = GameObject.FindWithTag("win").transform.position;
        zongchang = Vector3.Distance(playerstartposss, winweizhi);
        // For example, a 250-unit course gives yifen = 2.5, so a player 100 units from the start
        // reads 40%.
        yifen = zongchang / 100;
        jinbishu = PlayerPrefs.GetInt("jinbishu");
        jinbiTex.text = jinbishu + string.Empty;
        StartCoroutine("Jianting");
        beijingse.Play("beijing", 0, 0);
    }
    /// <summary>
    /// Every 0.1 s it rewrites the attempt counter and the result-panel texts from PlayerPrefs, so
    /// they follow changes to the stored count. The continue-button label is only set while
    /// attempts remain.
    /// </summary>
    IEnumerator Jianting()
    {
        if (PlayerPrefs.GetInt("cishu") > 0)
        {
            cishu.text = PlayerPrefs.GetInt("cishu") + "/5";
            jixuBTN.text = Language.Get("JIXUJIANSHEN");
            shjibai.text = Language.Get("NEW25");
        }
        else
        {
            cishu.text = PlayerPrefs.GetInt("cishu") + "/5";
            shjibai.text = Language.Get("TIAOZHANBUZU");
        }
        yield return new WaitForSeconds(0.1f);
        // Each pass starts the next one and ends, so one pass runs at a time.
        StartCoroutine(Jianting());
    }
    /// <summary>
    /// After 2 more seconds it plays UI sound 0, shows zhumen, and shows exactly one of cishucu or
    /// cishubuzu, depending on whether attempts remain.
    /// </summary>
    IEnumerator Jianting2()
    {
        yield return new WaitForSeconds(2);

        Audioyinyue.instence.UIyixniao(0);
        zhumen.SetActive(true);
        if (PlayerPrefs.GetInt("cishu") > 0)
        {
            cishucu.SetActive(true);
            cishubuzu.SetActive(false);
        }
        else
        {
            cishucu.SetActive(false);
            cishubuzu.SetActive(true);
        }
    }
    // Update is called once per frame
    void Update()
    {
        // These are set every frame so the pause, result and background animators keep playing
        // while ZantingStart holds Time.timeScale at 0.
        zanting.updateMode = AnimatorUpdateMode.UnscaledTime;
        shibaiami.updateMode = AnimatorUpdateMode.UnscaledTime;
        beijingse.updateMode = AnimatorUpdateMode.UnscaledTime;
        playerwenzhi = playerrenwu.transform.position;
        // Worked example: a distance of 125 with yifen 2.5 gives 50, which the "0." format shows
        // as "50%".
        julis.text = (Vector3.Distance(playerstartposss, playerwenzhi) / yifen).ToString("0.") + "%";
        // The same ratio scaled to 0–1, so 50% becomes a fillAmount of 0.5.
        jindushuzi.fillAmount = Vector3.Distance(playerstartposss, playerwenzhi) / yifen / 100;
        // Parsed from the rounded string so that dushu matches the displayed percent exactly.
        dushu = int.Parse((Vector3.Distance(playerstartposss, playerwenzhi) / yifen).ToString("0."));
    }
    /// <summary>
    /// Called by a coin after its flight ends; each call adds 3 coins.
    /// </summary>
    public void Jinbipao()
    {
        StartCoroutine("Xindonghua");
    }
    IEnumerator Xindonghua()
    {
        jinbishu = jinbishu + 3;
        // The new total is saved right away, before the pulse animation.
        PlayerPrefs.SetInt("jinbishu", jinbishu);
        jinbiTex.text = jinbishu + string.Empty;
        // Four 0.1 s scale steps make a pulse: 1.3, then 0.9, then 1.2, then back to 1.
        xin.ScaleTo(new Vector3(1.3f, 1.3f, 1.3f), 0.1f, 0f, EaseType.linear);
        yield return new WaitForSeconds(0.1f);
        xin.ScaleTo(new Vector3(0.9f, 0.9f, 0.9f), 0.1f, 0f, EaseType.linear);
        yield return new WaitForSeconds(0.1f);
        xin.ScaleTo(new Vector3(1.2f, 1.2f, 1.2f), 0.1f, 0f, EaseType.linear);
        yield return new WaitForSeconds(0.1f);
        xin.ScaleTo(new Vector3(1, 1, 1), 0.1f, 0f, EaseType.linear);
    }
    /// <summary>
    /// Each of the three countdown steps shows a sprite (ci3, then ci2, then ci1) for 0.8 s, then
    /// plays the out-animation and a tick sound for 0.2 s. "GO" follows, so startGame runs about
    /// 3.8 s after the countdown begins.
    /// </summary>
    IEnumerator Tiaozhanxianshis()
    {
        daosjiimag.sprite = ci3;
        daoshuci.Play("TiaoZhan", 0, 0);
        yield return new WaitForSeconds(0.8f);
        daoshuci.Play("TiaoZhanOUT", 0, 0);
        Audioyinyue.instence.Daoshu();
        yield return new WaitForSeconds(0.2f);
        daosjiimag.sprite = ci2;
        daoshuci.Play("TiaoZhan", 0, 0);
        yield return new WaitForSeconds(0.8f);
        daoshuci.Play("TiaoZhanOUT", 0, 0);
        Audioyinyue.instence.Daoshu();
        yield return new WaitForSeconds(0.2f);
        daosjiimag.sprite = ci1;
        daoshuci.Play("TiaoZhan", 0, 0);
        yield return new WaitForSeconds(0.8f);
        daoshuci.Play("TiaoZhanOUT", 0, 0);
        Audioyinyue.instence.Daoshu();
        yield return new WaitForSeconds(0.2f);
        daoshuci.gameObject.SetActive(false);
        tiaozhancishu.text = "GO";
        tiaozhanami.Play("TiaoZhan", 0, 0);
        yield return new WaitForSeconds(0.8f);
        tiaozhanami.Play("TiaoZhanOUT2", 0, 0);
        Audioyinyue.instence.Run();
        // The game starts here, during the GO out-animation, not when the start button is pressed.
        BaseGameManager.startGame();
        yield return new WaitForSeconds(0.2f);
        tiaozhanami.gameObject.SetActive(false);
    }
    /// <summary>
    /// Spends one attempt from the "cishu" key before the countdown; for example, a stored 3
    /// becomes 2. With 0 or fewer left, no countdown runs and the result panel opens directly.
    /// </summary>
    public void Kaishigame()
    {
        if (PlayerPrefs.GetInt("cishu") > 0)
        {
            startBtn.SetActive(false);
            int tzcishu = PlayerPrefs.GetInt("cishu");
            tzcishu--;
            PlayerPrefs.SetInt("cishu", tzcishu);
            StartCoroutine("Tiaozhanxianshis");
        }
        else
        {
            TiaozhanshibaiUIin2();
        }
        // The hint object is hidden on both paths.
        shou.SetActive(false);
    }
    public void ZantingStart()
    {
        // With timeScale at 0, scaled-time waits and Invoke calls stall until JixuGameBtn restores
        // 1. The pause button stays disabled until then.
        Time.timeScale = 0f;
        zanting.Play("PauseIn", 0, 0);
        zantingBtn.enabled = false;
        Audioyinyue.instence.Btnsheng();
    }
    public void JixuGameBtn()
    {
        Time.timeScale = 1f;
        zanting.Play("Pause", 0, 0);
        zantingBtn.enabled = true;
        Audioyinyue.instence.Btnsheng();
    }
    public void ExitxunlianBtn()
    {
        // Stores backMenu = 1 and starts the beijing2 transition; this method loads no scene.
        PlayerPrefs.SetInt("backMenu", 1);
        beijing.gameObject.SetActive(true);
        beijingse.Play("beijing2", 0, 0);
        Audioyinyue.instence.Btnsheng();
    }
    public void TiaozhanshibaiUIin()
    {
        // Invoke finds Ynachids by its name as a string, so renaming that method breaks the call
        // without any compile error. The 2 s delay runs on scaled time.
        Invoke("Ynachids", 2);
    }
    void Ynachids()
    {
        shibaiUI.SetActive(true);
        shjibai.text = Language.Get("NEW25");
        // XianshiUIshuzi, called at the end, rewrites cishu.text as the plain count over 5.
        cishu.text = Language.Get("TIAOZHANCISHU") + PlayerPrefs.GetInt("cishu") + "/5";
        bencijinbi.text = "X" + bencijb;
        amanTalks(false);
        zantingBtn.enabled = false;
        XianshiUIshuzi();
    }
    /// <summary>
    /// Opens the same result panel with no delay; Kaishigame uses it when no attempts remain.
    /// </summary>
    public void TiaozhanshibaiUIin2()
    {
        shibaiUI.SetActive(true);
        shjibai.text = Language.Get("NEW25");
        cishu.text = PlayerPrefs.GetInt("cishu") + "/5";
        bencijinbi.text = "X" + bencijb;
        zantingBtn.enabled = false;
        amanTalks(false);
        XianshiUIshuzi();
    }

    public void JixutiaozhanBtn()
    {
        if (PlayerPrefs.GetInt("cishu") > 0)
        {
            beijingse.gameObject.SetActive(true);
            beijingse.Play("beijing3", 0, 0);
        }
        else
        {
            // Uses a fixed literal here rather than a Language lookup.
            jixuBTN.text = "明天再来";
        }
        Audioyinyue.instence.Btnsheng();

    }
    public void ChenggoangBtn()
    {
        donghuaUI.SetActive(true);
        chenggongUI.SetActive(false);
        // Yanchid opens the result panel 2 s after the success panel is swapped for donghuaUI.
        Invoke("Yanchid", 2);
    }
    void Yanchid()
    {
        shibaiUI.SetActive(true);
        shjibai.text = Language.Get("NEW25");
        cishu.text = PlayerPrefs.GetInt("cishu") + "/5";
        // The success path adds a flat 2000 to the shown reward; for example, a bencijb of 150
        // shows "X2150". Only the text changes and no coins are stored.
        bencijinbi.text = "X" + (bencijb + 2000);
        zantingBtn.enabled = false;
        amanTalks(true);
        XianshiUIshuzi();
    }

    public void Tiaozhancg()
    {
        chenggongUI.SetActive(true);
    }
    public void FanhuiJianshen()
    {
        // FanhuiJianshen and FanhuiShop each set their own flag to 1 and play the same transition
        // as ExitxunlianBtn.
        PlayerPrefs.SetInt("isexittili", 1);
        beijing.gameObject.SetActive(true);
        beijingse.Play("beijing2", 0, 0);
        Audioyinyue.instence.Btnsheng();
    }
    public void FanhuiShop()
    {
        PlayerPrefs.SetInt("isexittilishop", 1);
        beijing.gameObject.SetActive(true);
        beijingse.Play("beijing2", 0, 0);
        Audioyinyue.instence.Btnsheng();
    }
    public void amanTalks(bool iswin)
    {
        if (iswin)
        {
            // Random.Range with int bounds excludes the upper bound, so cases 0–2 cover every
            // result.
            switch (Random.Range(0, 3))
            {
                case 0:
                    amantalk.text = Language.Get("TIP013");
                    break;
                case 1:
                    amantalk.text = Language.Get("TIP014");
                    break;
                case 2:
                    amantalk.text = Language.Get("TIP015");
                    break;
            }
        }
        else
        {
            switch (Random.Range(0, 3))
            {
                case 0:
                    amantalk.text = Language.Get("TIP013");
                    break;
                case 1:
                    amantalk.text = Language.Get("TIP014");
                    break;
                case 2:
                    amantalk.text = Language.Get("TIP015");
                    break;
            }
        }
    }
    /// <summary>
    /// Chooses its look from two tests. A "YUYAN" value of "ZH" picks the Chinese stamp sprites and
    /// any other value picks the English ones. dushu &gt;= 100 picks the win colours and sprites,
    /// and anything lower picks the lose ones.
    /// </summary>
    private void XianshiUIshuzi()
    {
        cishu.text = PlayerPrefs.GetInt("cishu") + "/5";
        if (PlayerPrefs.GetString("YUYAN").Equals("ZH"))
        {
            if (dushu >= 100)
            {
                gaizhang.sprite = win;
                zhushenglostui.sprite = winzhu;
                tiaozhancoloren.color = new Color(0.74509805f, 0.9411765f, 1, 1);
                tiaozhancolorenzh.color = new Color(0.74509805f, 0.9411765f, 1, 1);
                jindushu.color = new Color(0.74509805f, 0.9411765f, 1, 1);
                cishu.color = new Color(0.74509805f, 0.9411765f, 1, 1);
                jindutiaos.color = new Color(1, 0.7254902f, 0, 1);
            }
            else
            {
                gaizhang.sprite = lose;
                zhushenglostui.sprite = lostzhu;
                tiaozhancoloren.color = Color.black;
                tiaozhancolorenzh.color = Color.black;
                jindushu.color = Color.black;
                cishu.color = Color.black;
                jindutiaos.color = new Color(0.4392157f, 0.49411765f, 0.56078434f, 1);
            }
        }
        else if (dushu >= 100)
        {
            gaizhang.sprite = winen;
            zhushenglostui.sprite = winzhu;
            tiaozhancoloren.color = new Color(0.74509805f, 0.9411765f, 1, 1);
            tiaozhancolorenzh.color = new Color(0.74509805f, 0.9411765f, 1, 1);
            jindushu.color = new Color(0.74509805f, 0.9411765f, 1, 1);
            cishu.color = new Color(0.74509805f, 0.9411765f, 1, 1);
            jindutiaos.color = new Color(1, 0.7254902f, 0, 1);
            tiaozhancoloren.gameObject.SetActive(true);
            tiaozhancolorenzh.gameObject.SetActive(false);
        }
        else
        {
            gaizhang.sprite = loseen;
            zhushenglostui.sprite = lostzhu;
            tiaozhancoloren.color = Color.black;
            tiaozhancolorenzh.color = Color.black;
            jindushu.color = Color.black;
            cishu.color = Color.black;
            jindutiaos.color = new Color(0.4392157f, 0.49411765f, 0.56078434f, 1);
            tiaozhancoloren.gameObject.SetActive(true);
            tiaozhancolorenzh.gameObject.SetActive(false);
        }
        // Counts from 0 up to the value of dushu at this moment.
        StartCoroutine(yanchis(jindushu, 0, dushu));
    }
    /// <summary>
    /// Waits 1 s, then raises bili by 2 × deltaTime each frame, so the count takes about half a
    /// second; for example, with b = 80, bili 0.5 shows 40%. Mathf.Lerp clamps bili to 1, so the
    /// last frame lands exactly on b.
    /// </summary>
    IEnumerator yanchis(Text tex, int a, int b)
    {
        yield return new WaitForSeconds(1f);
        float bili = 0;
        while (bili < 1f)
        {
            bili += Time.deltaTime * 2;
            string xianshi = Mathf.Lerp(a, b, bili).ToString("0.") + "%";
            jindutiaos.fillAmount = int.Parse(Mathf.Lerp(a, b, bili).ToString("0.")) / 100f;
            tex.text = xianshi;
            Audioyinyue.instence.UIyixniao(3);
            // Yielding any ordinary object, such as 1, waits one frame.
            yield return 1;
        }
        StartCoroutine("Jianting2");
    }

}
