/*
 * Runs the shop's purchase flows. A button handler either passes a product id straight to
 * Tongji.instence.Buy or opens a yes/no dialog, and the confirm handler then spends coins stored
 * in PlayerPrefs. GoumaiBtn records the pressed button in btnID and stores GoumaiYesBtn as the
 * confirm action in yesBtn. Yesgoumai invokes that action, which reads btnID back, so the two
 * calls must happen in that order. The gift pack state lives in the "libao" key, and the labels
 * are refreshed every frame from PlayerPrefs and TestTime.
 */
using System.Collections;
using System.Collections.Generic;
using LZ;
using UnityEngine;
using UnityEngine.UI;

public class ShopController : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so it points at the ShopController that woke most recently and gives static
    /// access to it.
    /// </summary>
    public static ShopController instence;
    public Text tiaozhanTex; public Text tilixianshi; public Text xinshangxian;
    public GameObject libaoBtn; public GameObject libaoUI;
    /// <summary>
    /// Holds which shop button opened the current dialog, from 0 to 5. GoumaiBtn writes it and
    /// GoumaiYesBtn reads it when the dialog is confirmed.
    /// </summary>
    int btnID;
    public GameObject waitUI;

    public GameObject duihuak;
    public Text biaoti, goumaineirong, tiaozhan;
    /// <summary>
    /// yesBtn holds the confirm action for the open dialog. noBtn is rebuilt on every cancel.
    /// </summary>
    private goumai yesBtn, noBtn;//是或者否。
    public GameObject tuaizhanUI;
    public GameObject JinbibuzuUI; public Text jinbibzuUITEX;
    void Awake()
    {
        instence = this;
    }
    void Start() {
        // GetInt yields 0 for a missing key, so the gift button shows until LibaoGoumaiwancheng
        // stores 1.
        if (PlayerPrefs.GetInt("libao") == 0)
        {
            libaoBtn.SetActive(true);
        }
        else
        {
            libaoBtn.SetActive(false);
        }
    }

    public void OpenLibaoBtn() {
        libaoUI.SetActive(true);
        Audioyinyue.instence.Btnsheng();
    }

    public void CloseLibaoUI()
    {
        libaoUI.SetActive(false);
        Audioyinyue.instence.Btnsheng();
    }
    /// <summary>
    /// 购买礼包
    /// </summary>
    public void GouamiLibaoBtn() {

        Tongji.instence.Buy("libao04");
    }
    /// <summary>
    /// 购买礼包完成后处理
    /// </summary>
    public void LibaoGoumaiwancheng() {
        libaoBtn.SetActive(false);
        libaoUI.SetActive(false);
        // Storing 1 keeps the gift button hidden in later sessions, because Start reads this key.
        PlayerPrefs.SetInt("libao", 1);
    }
    /// <summary>
    /// 购买失败后处理
    /// </summary>
    public void Goumaishibai() {
        // Hides the wait overlay before the 20-second timer in waityanshi runs out.
        waitUI.SetActive(false);
    }



    void Update()
    {
        // Rewritten every frame. For example, a stored "cishu" of 3 shows "(3/5)".
        tiaozhanTex.text = "(" +PlayerPrefs.GetInt("cishu")+ "/5)";
        tilixianshi.text = "（"+Language.Get("DANGQIANTILI")+TestTime.instence.Fuel+" / "+ PlayerPrefs.GetInt("MAX_FUEL") + ")";
        xinshangxian.text ="+"+ PlayerPrefs.GetInt("MAX_FUEL");
    }
    /// <summary>
    /// 购买购买UI
    /// </summary>
    public void GoumaiBtn(int value)
    {
        btnID = value;
        // Cases 0, 1 and 5 open the confirm dialog. Cases 2 to 4 call Buy at once with no dialog.
        // Any other value only plays the click sound.
        switch (value) {
            case 0:
                if (PlayerPrefs.GetString("YUYAN").Equals("ZH"))
                {
                    Yesbtnneirong("复活购买", "是否花费<color=#B71B1BFF>5000金币</color>购买<color=#B71B1BFF>" + PlayerPrefs.GetInt("MAX_FUEL") + "个复活</color>", "（当前复活：" + TestTime.instence.Fuel + "/" + PlayerPrefs.GetInt("MAX_FUEL") + ")", new goumai(GoumaiYesBtn));
                }
                else
                {
                    Yesbtnneirong("Buy Resurrection", "Do you want to buy <color=#B71B1BFF>" + PlayerPrefs.GetInt("MAX_FUEL") + " Resurrections</color> for <color=#B71B1BFF>5000 coins</color>?", "（Resurrection：" + TestTime.instence.Fuel + "/" + PlayerPrefs.GetInt("MAX_FUEL") + ")", new goumai(GoumaiYesBtn));
                }
                break;
            case 1:
                // With challenges already at 5 there is nothing to refill, so the notice panel
                // opens instead of the dialog.
                if (PlayerPrefs.GetInt("cishu") >= 5)
                {
                    TiaozhanUIcon();
                }
                else
                {
                    if (PlayerPrefs.GetString("YUYAN").Equals("ZH"))
                    {
                        Yesbtnneirong("挑战次数购买", "是否花费<color=#B71B1BFF>10000金币</color>购买<color=#B71B1BFF>补满挑战次数</color>", "（当前挑战次数：" + PlayerPrefs.GetInt("cishu") + "/5)", new goumai(GoumaiYesBtn));
                    }
                    else
                    {
                        Yesbtnneirong("Full number of challenges", "Do you want to buy <color=#B71B1BFF>Full number of challenges</color> for <color=#B71B1BFF>10000 coins</color>?", "（Challenges：" + PlayerPrefs.GetInt("cishu") + "/5)", new goumai(GoumaiYesBtn));
                    }
                }
                break;
            case 2:
                Tongji.instence.Buy("jinbi01");
                break;
            case 3:
                Tongji.instence.Buy("jinbi02");
                break;
            case 4:
                Tongji.instence.Buy("jinbi03");
                break;
            case 5:

                if (PlayerPrefs.GetString("YUYAN").Equals("ZH"))
                {
                    // The third line is empty because this offer has no counter to show.
                    Yesbtnneirong("跳跃等级10级", "是否花费<color=#B71B1BFF>200000金币</color>购买<color=#B71B1BFF>跳跃等级10级</color>", string.Empty, new goumai(GoumaiYesBtn));
                }
                else
                {
                    Yesbtnneirong("Jump Level 10", "Do you want to buy <color=#B71B1BFF>Jump Level 10</color> for <color=#B71B1BFF>200000 coins</color>?", string.Empty, new goumai(GoumaiYesBtn));
                }
                break;
        }
        Audioyinyue.instence.Btnsheng();
    }
    /// <summary>
    /// 购买同意
    /// </summary>
    public void GoumaiYesBtn()
    {
        // Each coin case checks the balance first, so a short balance opens the notice and changes
        // nothing. Example for case 1: a balance of 12000 sets "cishu" to 5 and leaves 2000 coins.
        switch (btnID)
        {
            case 0 :
                if (PlayerPrefs.GetInt("jinbishu") >= 5000)
                {
                    int  Max_fuel = PlayerPrefs.GetInt("MAX_FUEL");
                    // The stored maximum is cast to uint and added as fuel, and Saves runs
                    // straight after.
                    TestTime.instence.IncreseFuel((uint)Max_fuel);
                    TestTime.instence.Saves();
                    int jinbi = PlayerPrefs.GetInt("jinbishu");
                    jinbi -= 5000;
                    PlayerPrefs.SetInt("jinbishu", jinbi);
                    
                }
                else
                {
                    Jinbibuzu();
                }
                break;
            case 1:
                if (PlayerPrefs.GetInt("jinbishu") >= 10000)
                {
                    PlayerPrefs.SetInt("cishu", 5);
                    var jinb = PlayerPrefs.GetInt("jinbishu");
                    jinb -= 10000;
                    PlayerPrefs.SetInt("jinbishu", jinb);
                    
                }
                else                
                {
                    Jinbibuzu();
                }
                break;
            case 2:
                // Stopping by name first means a repeated purchase restarts the overlay timer
                // instead of running two timers.
                StopCoroutine("waityanshi");
                StartCoroutine("waityanshi");
                Tongji.instence.Buy("jinbi01");
                break;
            case 3:
                StopCoroutine("waityanshi");
                StartCoroutine("waityanshi");
                Tongji.instence.Buy("jinbi02");
                break;
            case 4:
                StopCoroutine("waityanshi");
                StartCoroutine("waityanshi");
                Tongji.instence.Buy("jinbi03");
                break;
            case 5:
                if (PlayerPrefs.GetInt("jinbishu") >= 200000)
                {
                    // At level 10 or above, the notice opens and no coins are taken.
                    if (PlayerPrefs.GetInt("tiaoyueli") >= 10)
                    {
                        Tiaodengjiman();
                    }
                    else
                    {
                        PlayerPrefs.SetInt("tiaoyueli", 10);                    
                        var jinb = PlayerPrefs.GetInt("jinbishu");
                        jinb -= 200000;
                        PlayerPrefs.SetInt("jinbishu", jinb);
                    }
                }
                else
                {
                    Jinbibuzu();
                }
                break;
        }
        // Runs on every branch, so the dialog closes whether the purchase succeeded or not.
        Nogoumai();
    }
    /// <summary>
    /// Shows the wait overlay for 20 seconds, unless Goumaishibai hides it earlier or the coroutine
    /// is restarted.
    /// </summary>
    IEnumerator waityanshi()
    {
        waitUI.SetActive(true);
        yield return new WaitForSeconds(20.0f);
        waitUI.SetActive(false);


    }
    /// <summary>
    /// 取消按钮
    /// </summary>
    public void Nogoumai() {
        // Wraps GuanbiUI in a new delegate each time and invokes it at once, which hides the
        // dialog.
        noBtn = new goumai(GuanbiUI);
        noBtn.Invoke();
        Audioyinyue.instence.Btnsheng();
    }

    void GuanbiUI() {
        duihuak.SetActive(false);
    }
    /// <summary>
    /// 是否同意
    /// </summary>
    public void Yesgoumai() {
        // yesBtn is assigned only by Yesbtnneirong, so this relies on GoumaiBtn having opened a
        // dialog first.
        yesBtn.Invoke();
    }


   /// <summary>
   /// Fills the title, body and counter line, shows the dialog, and stores the action the yes
   /// button will run.
   /// </summary>
   void  Yesbtnneirong(string biaotis ,string neirong, string cishubuman, goumai yes)
    {
        duihuak.SetActive(true);
        biaoti.text = biaotis;
        goumaineirong.text = neirong;
        tiaozhan.text = cishubuman;
        yesBtn = yes;
    }

    //挑战次数UI
    public void TiaozhanUIcon() {
        tuaizhanUI.SetActive(true);

    }
    /// <summary>
    /// 关闭挑战次数不够的UI
    /// </summary>
    public void TiaozhanGuanbi() {
        tuaizhanUI.SetActive(false);
        Audioyinyue.instence.Btnsheng();
    }

    /// <summary>
    /// 打开金币不足的UI
    /// </summary>
    public void Jinbibuzu()
    {
        JinbibuzuUI.SetActive(true);
        // Jinbibuzu and Tiaodengjiman share one panel. Only the localized text from Language.Get
        // differs.
        jinbibzuUITEX.text = Language.Get("BUZUXIANSHI");
    }
    public void Tiaodengjiman()
    {
        JinbibuzuUI.SetActive(true);
        jinbibzuUITEX.text = Language.Get("BUZUXIANSHI2");
    }
    public void Guanbibuzujinbi()
    {
        JinbibuzuUI.SetActive(false);
        Audioyinyue.instence.Btnsheng();
    }
    public delegate void goumai();
}
