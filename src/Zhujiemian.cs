/*
 * Drives the main menu scene: it restores mute settings, switches between the panels in jiemianUI,
 * and fades a full-screen overlay in or out around scene changes. Panel changes go through
 * JianbianhuaON. It plays the outgoing animation, waits 0.6 s, then invokes a JbianUI callback
 * that calls Qiehuanbeijing to show the target panel and to move or hide the character. On load,
 * flags left in PlayerPrefs pick which panel opens, and each flag is cleared so it acts once. The
 * overlay colour comes from the keys "yanse1" to "yanse3".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Zhujiemian : MonoBehaviour {
    public Animator shezhgui; public GameObject beijing;
    public GameObject musicoff;public GameObject musicon; public GameObject audiooff; public GameObject audioon;
    int jinbishu; public Text jinbitex;public Text jinbitex2;
    public Text tiaozhancishu;
    public GameObject shengyes, shengno;
    public GameObject aman;
    public Transform amanpos,amanout, jianshenpos,jianshenout, shangdianpos, shangdianout, dizuoposin, dizuoposout;
    /// <summary>
    /// jianbianOn holds the callback that a transition invoked most recently.
    /// </summary>
    JbianUI jianbianOn, jianbianOff;public delegate void JbianUI();
    public Image guodu;
    public Settings sets;
    public Scrollbar shopvaule;
    public GameObject playerui1,playerui2,uilevel,canmasd;
    /// <summary>
    /// Stays false until the level list has been scrolled once. While it is false, every panel
    /// switch starts dengdaigundong.
    /// </summary>
    bool xaoshi;
    public GameObject[] jiemianUI;///下标0主界面，1设置，2健身房，3充值，4关卡，5积分
    public DuihuaDaima duihuadaima;
    void Awake()
    {
       
    }
    void Start() {
        // Makes the menu run at normal speed whatever time scale was set before.
        Time.timeScale = 1;
        // A stored 1 means muted, and the on/off icons are toggled to match. The sound effects
        // block below follows the same rule.
        if (PlayerPrefs.GetInt("musickaiguan") == 1)
        {
            musicoff.SetActive(true);
            musicon.SetActive(false);
            GameObject.FindGameObjectWithTag("music").GetComponent<AudioSource>().mute = true;
        }
        else
        {
            musicoff.SetActive(false);
            musicon.SetActive(true);
            GameObject.FindGameObjectWithTag("music").GetComponent<AudioSource>().mute = false;
        }
        if (PlayerPrefs.GetInt("audiokaiguan") == 1)
        {
            
            GameObject.FindGameObjectWithTag("audios").GetComponent<AudioSource>().mute = true;
            audiooff.SetActive(true);
            audioon.SetActive(false);
        }
        else
        {
            GameObject.FindGameObjectWithTag("audios").GetComponent<AudioSource>().mute = false;
            audiooff.SetActive(false);
            audioon.SetActive(true);
        }

       
        // The flags are checked in this order and only the first match runs. Each flag is cleared,
        // so the next load of the menu starts normally.
        if (PlayerPrefs.GetInt("isexitbook") == 1||PlayerPrefs.GetInt("backMenu")==1)//阅读界面退出
        {
            StartCoroutine("jiamina");
            PlayerPrefs.SetInt("backMenu",0);
            PlayerPrefs.SetInt("isexitbook", 0);
        }
        else if (PlayerPrefs.GetInt("xiayiguan") == 1)//关卡界面退出
        {
            playerui1.SetActive(true);
            playerui2.SetActive(true);
            uilevel.SetActive(true);
            canmasd.SetActive(true);
            // The level UI objects are activated before the fade, so they are ready when Dkalevle
            // shows the level panel.
            StartCoroutine(chushihuaMenu(new JbianUI(Dkalevle)));
            PlayerPrefs.SetInt("xiayiguan", 0);
        }
        else if (PlayerPrefs.GetInt("isexittili") == 1)//体力界面退出
        {
            guodu.gameObject.SetActive(true);
            // The overlay starts fully opaque in the stored colour, and chushihuaMenu fades it out
            // over about one second.
            guodu.color = new Color(PlayerPrefs.GetFloat("yanse1"), PlayerPrefs.GetFloat("yanse2"), PlayerPrefs.GetFloat("yanse3"), 1);
            StartCoroutine(chushihuaMenu(new JbianUI(JianshenKai)));
            aman.transform.position = amanout.transform.position;
            aman.SetActive(false);
            PlayerPrefs.SetInt("isexittili", 0);
        }
        else if (PlayerPrefs.GetInt("isexittilishop") == 1)//体力界面退出
        {
            guodu.gameObject.SetActive(true);
            guodu.color = new Color(PlayerPrefs.GetFloat("yanse1"), PlayerPrefs.GetFloat("yanse2"), PlayerPrefs.GetFloat("yanse3"), 1);
            StartCoroutine(chushihuaMenu(new JbianUI(dakaishop)));
            print(1);
            aman.transform.position = amanout.transform.position;
            aman.SetActive(false);
            PlayerPrefs.SetInt("isexittilishop", 0);
        }

        Tongji.instence.ChushihuaShipin();

    }
    public void ShengdianYes()//切换720p
    {
        // Halves the current window size, and ShengdianNo doubles it, so the two calls roughly
        // undo each other.
        Screen.SetResolution(Screen.width / 2, Screen.height / 2, false);
        shengyes.SetActive(false);
        shengno.SetActive(true);
    }
    public void ShengdianNo()//切换1080p
    {
        
        Screen.SetResolution(Screen.width*2, Screen.height*2, false);
        shengyes.SetActive(true);
        shengno.SetActive(false);
    }
    /// <summary>
    /// Fades the overlay from opaque to clear in about half a second. Alpha drops by 2 × deltaTime
    /// per frame, so at 60 fps it takes about 30 frames.
    /// </summary>
    IEnumerator jiamina()
    {
        float ap = 1;
        guodu.gameObject.SetActive(true);guodu.color = new Color(PlayerPrefs.GetFloat("yanse1"), PlayerPrefs.GetFloat("yanse2"), PlayerPrefs.GetFloat("yanse3"), 1);
        while (ap>0) {
            ap -= Time.deltaTime*2;
            guodu.color = new Color(PlayerPrefs.GetFloat("yanse1"), PlayerPrefs.GetFloat("yanse2"), PlayerPrefs.GetFloat("yanse3"), ap);
            yield return 1;
        }
        guodu.gameObject.SetActive(false);
        PlayerPrefs.SetInt("backMenu", 0);
        PlayerPrefs.SetInt("isexitbook", 0);
    }
    public void TuichuGma()
    {
        Application.Quit();
    }
    void Update() {
        // Escape exits only from the main panel, index 0. On other panels this check ignores it.
        if(jiemianUI[0].activeSelf&&Input.GetKeyUp(KeyCode.Escape))
        {
            Tongji.instence.ExitGame();
        }

        // Both coin labels and the challenge counter are refreshed from PlayerPrefs every frame,
        // so changes made in the shop show at once.
        jinbishu = PlayerPrefs.GetInt("jinbishu");
       jinbitex.text=jinbishu+"";
        jinbitex2.text = jinbishu + "";
        tiaozhancishu.text = Language.Get("TIAOZHANCISHU") + PlayerPrefs.GetInt("cishu") + "/5";
    }
    /// <summary>
    /// 进入关卡1
    /// </summary>
    public void StartGame()
    {
        Audioyinyue.instence.Btnsheng();
        
        SceneManager.LoadScene("Level-1");
       
    }
    /// <summary>
    /// 设置界面
    /// </summary>
    public void ShezhiBtn() {
        shezhgui.Play("shezhisIN",0,0);
        beijing.SetActive(true);
        Audioyinyue.instence.Btnsheng();
    }
    /// <summary>
    /// 退出设置
    /// </summary>
    public void Tuichushezhi()
    {
        shezhgui.Play("shezhisOUT", 0, 0);
        beijing.SetActive(false);
        Audioyinyue.instence.Btnsheng();
    }
    /// <summary>
    /// 音乐关
    /// </summary>
    public void MusicConOff()
    {
        musicoff.SetActive(true);
        musicon.SetActive(false);
        GameObject.FindGameObjectWithTag("music").GetComponent<AudioSource>().mute = true;
        Audioyinyue.instence.Btnsheng();
        PlayerPrefs.SetInt("musickaiguan",1);
        
    }
    /// <summary>
    /// 音乐开
    /// </summary>
    public void MusicConOn()
    {
        musicoff.SetActive(false);
        musicon.SetActive(true);
        GameObject.FindGameObjectWithTag("music").GetComponent<AudioSource>().mute = false;
        Audioyinyue.instence.Btnsheng();
        PlayerPrefs.SetInt("musickaiguan", 0);

    }
    /// <summary>
    /// 音效关
    /// </summary>
    public void AudioConOff()
    {
        GameObject.FindGameObjectWithTag("audios").GetComponent<AudioSource>().mute = true;
        audiooff.SetActive(true);
        audioon.SetActive(false);
        Audioyinyue.instence.Btnsheng();
        PlayerPrefs.SetInt("audiokaiguan",1);

    }
    /// <summary>
    /// 音效开
    /// </summary>
    public void AudioConOn()
    {
        GameObject.FindGameObjectWithTag("audios").GetComponent<AudioSource>().mute = false;
        audiooff.SetActive(false); 
        audioon.SetActive(true);
        Audioyinyue.instence.Btnsheng();
        PlayerPrefs.SetInt("audiokaiguan", 0);

    }
    /// <summary>
    /// 设置界面按钮
    /// </summary>
    public void SettingsBtn()
    {

    }
    #region 界面播放

    /// <summary>
    /// Invokes the callback at once, then fades the overlay out over about one second by
    /// subtracting deltaTime from alpha each frame.
    /// </summary>
    IEnumerator chushihuaMenu(JbianUI guoduOn) {
        float ap = 1;
        guodu.gameObject.SetActive(true);
        jianbianOn = guoduOn; jianbianOn.Invoke();
        while (ap > 0)
        {
            ap -= Time.deltaTime;
            guodu.color = new Color(PlayerPrefs.GetFloat("yanse1"), PlayerPrefs.GetFloat("yanse2"), PlayerPrefs.GetFloat("yanse3"), ap);
            yield return 1;
        }
        guodu.gameObject.SetActive(false);
    }
    /// <summary>
    /// Fades the overlay in over about half a second. The named scene loads only after alpha
    /// reaches 1.
    /// </summary>
    public IEnumerator chushihuaMenu2(string level)
    {
        float ap = 0;
        guodu.gameObject.SetActive(true);
        while (ap < 1)
        {
            ap += Time.deltaTime*2;
            guodu.color = new Color(PlayerPrefs.GetFloat("yanse1"), PlayerPrefs.GetFloat("yanse2"), PlayerPrefs.GetFloat("yanse3"), ap);
            yield return 1;
        }
        SceneManager.LoadScene(level);
    }

    /// <summary>
    /// Shows panel nage with the given exit animation and gives it 0.6 s to play. It then invokes
    /// the callback, which switches to the target panel.
    /// </summary>
    IEnumerator JianbianhuaON(JbianUI guoduOn, int nage, string ani) {
        Qiehuanbeijing(nage, ani);
        yield return new WaitForSeconds(0.6f);
        jianbianOn = guoduOn; jianbianOn.Invoke();
    }
    /// <summary>
    /// 设置
    /// </summary>
    public void SettingOn() {
        sets.ChushiUI();
        StartCoroutine(JianbianhuaON(new JbianUI(UIchuxian), 0, "zhujiemianOUT"));
        // The character is sent toward amanout as the panel leaves, and the callback then hides
        // it.
        aman.MoveTo(amanout.position, 0.3f);
    }

    void UIchuxian() {
        sets.ChushiUI();
        Qiehuanbeijing(1, "shezhiIN");
        aman.SetActive(false);
    }
    public void SettingOff() {
        StartCoroutine(JianbianhuaON(new JbianUI(UIchuxiaoshi), 1, "shezhi"));
       
    }

    void UIchuxiaoshi() {
     
      Qiehuanbeijing(0, "zhujiemian");
        aman.SetActive(true);
        aman.MoveTo(amanpos.position, 0.3f);
    }
    /// <summary>
    /// 建身房
    /// </summary>
    public void JianshenStart()
    {
        StartCoroutine(JianbianhuaON(new JbianUI(JianshenKai), 0, "zhujiemianOUT"));
        aman.MoveTo(amanout.position, 0.3f);
    }
    void JianshenKai() {
        Qiehuanbeijing(2, "jianshenIN");
        aman.SetActive(false);
    }
    public void JianshenClose() {
        StartCoroutine(JianbianhuaON(new JbianUI(JianshenGuan), 2, "jianshen"));
    }
    void JianshenGuan() {

        Qiehuanbeijing(0, "zhujiemian");
        aman.SetActive(true);
        aman.MoveTo(amanpos.position, 0.3f);
    }
    /// <summary>
    /// Plays the gym panel's animation and fades out to the TILI scene. No panel callback is needed
    /// because the scene changes.
    /// </summary>
    public void Tilijianshen() {
        Qiehuanbeijing(2,"jianshen");
        StartCoroutine(chushihuaMenu2("TILI"));
    }
    public void Jumpjianshenfang()
    {
        Qiehuanbeijing(2, "jianshen");
        StartCoroutine(chushihuaMenu2("JUMP"));
    }
    public void Jinbishenfang()
    {
        Qiehuanbeijing(2, "jianshen");
        StartCoroutine(chushihuaMenu2("JINBI"));
    }

    /// <summary>
    /// 打开商店
    /// </summary>
    public void OpenShop() {
        StartCoroutine(JianbianhuaON(new JbianUI(dakaishop), 0, "zhujiemianOUT"));
        aman.MoveTo(amanout.position, 0.3f);
    }
    void dakaishop() {
        Qiehuanbeijing(3, "shopIN");
        // The shop scrollbar goes back to 0 each time the shop opens.
        shopvaule.value = 0;
        aman.SetActive(false);
    }
    /// <summary>
    /// 关闭商店
    /// </summary>
    public void CloseShop() {
        StartCoroutine(JianbianhuaON(new JbianUI(guanbishop), 3, "shop"));
    }
    void guanbishop() {
        Qiehuanbeijing(0, "zhujiemian");
        aman.SetActive(true);
        aman.MoveTo(amanpos.position, 0.3f);
    }

    /// <summary>
    /// 打开选关界面
    /// </summary>
    public void OpenLevelUi() {
        playerui1.SetActive(true);
        playerui2.SetActive(true);
        uilevel.SetActive(true);
        canmasd.SetActive(true);
        StartCoroutine(JianbianhuaON(new JbianUI(Dkalevle), 0, "zhujiemianOUT"));
        aman.MoveTo(amanout.position, 0.3f);
        // Clearing xaoshi makes Qiehuanbeijing scroll the level list again on this visit.
        xaoshi = false;
    }
    void Dkalevle() {
        

        Qiehuanbeijing(4, "LevelUIIN");
        aman.SetActive(false);
    }
    /// <summary>
    /// 关闭选关界面
    /// </summary>
    public void CloseLevelUI() {
        StartCoroutine(JianbianhuaON(new JbianUI(Guanbilevle), 4, "LevelUIOUT"));
        // The level UI objects are hidden after 1 s, when the 0.6 s transition has finished, so
        // they stay visible while the panel animates out.
        Invoke("Yanschiss",1);
        
    }
    void Yanschiss() {
        playerui1.SetActive(false);
        playerui2.SetActive(false);
        uilevel.SetActive(false);
        canmasd.SetActive(false);
    }
    void Guanbilevle() {
        Qiehuanbeijing(0, "zhujiemian");
        aman.MoveTo(amanpos.position, 0.3f);
        aman.SetActive(true);
        
    }
    /// <summary>
    /// 打开主界面
    /// </summary>
    public void OpenmainUi() {
        StartCoroutine(JianbianhuaON(new JbianUI(Dkamain), 0, "zhujiemian"));
    }
    void Dkamain() {
        Qiehuanbeijing(0, "zhujiemian");
    }
    /// <summary>
    /// 打开故事界面
    /// </summary>
    public void OpenBook()
    {
        // The fade to the Book scene starts at the same time. dakaishu does nothing, so the scene
        // load ends the transition.
        StartCoroutine(JianbianhuaON(new JbianUI(dakaishu), 0, "zhujiemianOUT"));
      
        aman.MoveTo(amanout.position, 0.3f);
        StartCoroutine(chushihuaMenu2("Book"));
    }

    void dakaishu()
    {
      
    }


    #endregion 
    #region   界换切换
    /// <summary>
    /// 界面切换
    /// </summary>
    /// <param name="nage">选择界换</param>
    public void Qiehuanbeijing(int nage,string ami) {
        // Deactivates every panel and activates only index nage. An index outside jiemianUI throws
        // IndexOutOfRangeException.
        foreach (GameObject UIs in jiemianUI)
        {
            UIs.SetActive(false);
        }
        jiemianUI[nage].SetActive(true);
        StartCoroutine(yanchiyizhen(jiemianUI[nage].GetComponent<Animator>(),ami));
        // Runs only while xaoshi is false. It becomes true after the level list first scrolls.
        if (!xaoshi)
        {
            StartCoroutine(dengdaigundong(nage));
        }
        // Returning to the main panel replays the dialogue through duihuadaima.
        if (nage == 0)
        {
            
            duihuadaima.Bofangduihua();
        }
        

    }
    /// <summary>
    /// Plays the state, then evaluates the animator once with zero time while it is disabled, so
    /// the state takes effect this frame. The animator is re-enabled after 0.01 s.
    /// </summary>
    IEnumerator yanchiyizhen(Animator animator,string ami) {
        animator.Play(ami);
        animator.enabled = false;
        animator.Update(0);
        yield return new WaitForSeconds(0.01f);
        animator.enabled = true;

    }
    IEnumerator dengdaigundong(int geshu) {
        
        // Only the level panel, index 4, needs this wait. Any other index finishes at once and
        // leaves xaoshi false.
        if (geshu == 4)
        {
            ShapesTable shapesTable = FindObjectOfType(typeof(ShapesTable)) as ShapesTable;
            // Waits frame by frame until enough shapes are registered. For example, 20 entries in
            // shapesManager with jialevel 2 means waiting for 18.
            while(ShapesTable.shapes.Count < (shapesTable.shapesManager.Length - shapesTable.jialevel))
            {
                yield return 1;
            }
            ScrollSlider scrollSlider = FindObjectOfType(typeof(ScrollSlider)) as ScrollSlider;
            if (scrollSlider != null)
            {
                scrollSlider.DisableCurrentPointer();
                // The group index comes from "jiesuoduoshao", so the list opens at that group.
                FindObjectOfType<ScrollSlider>().currentGroupIndex = PlayerPrefs.GetInt("jiesuoduoshao");
                scrollSlider.GoToCurrentGroup();
            }
            // Set after the scroll step, so later switches skip this wait until OpenLevelUi clears
            // the flag.
            xaoshi = true;
        }
       
    }

    #endregion
}
