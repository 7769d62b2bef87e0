/*
 * Plays scripted conversations as a speech bubble that hops between the player and the object
 * tagged "didi". Each step moves this transform next to the speaker, puts a localized line on both
 * text meshes, restarts the bubble animation and waits. Awake picks the visible text mesh from a
 * stored language setting. Start caches the speakers, animators and a dialogue box reached through
 * the Canvas's Menuzhengchang component, so the public coroutines must be started after Start has
 * run. Most end by activating fuhuoquedong3 on that component; Winduihua ends by calling one of
 * its win handlers.
 */
using UnityEngine;
using System.Collections;

public class Shengliduihua : MonoBehaviour
{

    /// <summary>
    /// Speaker transforms and animators cached in Start: player and player2 are entries 0 and 1 of
    /// the Canvas component's player list, and didi is the object tagged "didi".
    /// </summary>
    Transform player;
    Transform didi;
    Transform player2;
    /// <summary>
    /// Animator on the child "duihua" that plays the bubble's "shengliduihua" state; its speed
    /// persists between coroutines, so any coroutine that changes it also affects later ones.
    /// </summary>
    Animator ani;
    Animator didijump;
    /// <summary>
    /// Dialogue-box object taken from the Canvas component's fuhuiUI field; only Winduihua shows
    /// and drives it.
    /// </summary>
    GameObject duihuaUI;
    /// <summary>
    /// Animation on a nested stickman under the didi object; StartGameduihua plays its jump and
    /// then destroys it, so afterwards this field refers to a destroyed object.
    /// </summary>
    Animation didistickman;

    /// <summary>
    /// The two text meshes always receive the same line; Awake leaves only one of them active,
    /// depending on the language setting.
    /// </summary>
    public TextMesh text;
    public TextMesh ying;
    /// <summary>
    /// Bubble offset from the speaker: a speaker at (10, 0, 0) puts the bubble at (15.5, 3.5, 0);
    /// weizhi2 raises it to 8 above the speaker and is used during Winduihua's dialogue-box
    /// exchange.
    /// </summary>
    Vector3 weizhi = new Vector3(5.5f, 3.5f, 0);
    Vector3 weizhi2 = new Vector3(5f, 8f, 0);

    void Awake()
    {
        try {
            // A stored value of "ZH" shows text and hides ying; any other value, or a missing key,
            // does the reverse. Any exception is swallowed, leaving whatever was already toggled.
            if (PlayerPrefs.GetString("YUYAN").Equals("ZH"))
            {
                text.gameObject.SetActive(true);
                ying.gameObject.SetActive(false);
            }
            else
            {
                text.gameObject.SetActive(false);
                ying.gameObject.SetActive(true);
            }
        } catch {
        }
    }
    void Start()
    {
        try
        {
            // All lookups share one try block, so the first failure (no Canvas, no "didi" tag, a
            // wrong child path) skips every later assignment and leaves those fields null until a
            // coroutine reaches them.
            player = GameObject.Find("Canvas").GetComponent<Menuzhengchang>().player[0].transform;
            player2 = GameObject.Find("Canvas").GetComponent<Menuzhengchang>().player[1].transform;
            didi = GameObject.FindGameObjectWithTag("didi").transform;
            ani = transform.FindChild("duihua").GetComponent<Animator>();
            // The path is relative to the didi object and must match its child hierarchy exactly.
            didistickman = GameObject.FindGameObjectWithTag("didi").transform.Find("daoju/Runner/GameObject/stickman").GetComponent<Animation>();
            didijump = GameObject.FindGameObjectWithTag("didi").GetComponent<Animator>();
            duihuaUI = GameObject.Find("Canvas").GetComponent<Menuzhengchang>().fuhuiUI;
        }
        catch
        { }
    }

    void OnEnable()
    {
    }
    void Update()
    {

    }

    /// <summary>
    /// First sequence: after 1 s the player says DUIHUA010 and didi says DUIHUA011, each held 4.5
    /// s; then didi's stickman jumps, is destroyed 2 s later, and the player says DUIHUA012, for 1
    /// + 4.5 + 4.5 + 2 + 4.5 = 16.5 s in total.
    /// </summary>
    public IEnumerator StartGameduihua()
    {
        yield return new WaitForSeconds(1);
        // The speaker's position is read once per line, so the bubble stays where the speaker was
        // at that moment instead of following them.
        transform.position = player.position + weizhi;
        text.text = Language.Get("DUIHUA010");
        ying.text = Language.Get("DUIHUA010");
        // Layer 0 with normalized time 0 restarts the bubble animation from its beginning even
        // when the same state is already playing.
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        transform.position = didi.position + weizhi;
        text.text = Language.Get("DUIHUA011");
        ying.text = Language.Get("DUIHUA011");
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        // Because the stickman is destroyed two seconds later, running this coroutine a second
        // time in the same scene would reach a destroyed object here.
        didistickman.GetComponent<Renwudaoju>().enabled = false;
        didistickman.Play("jump");
        didijump.Play("didiJUMP");
        yield return new WaitForSeconds(2);
        Destroy(didistickman.gameObject);
        transform.position = player.position + weizhi;
        text.text = Language.Get("DUIHUA012");
        ying.text = Language.Get("DUIHUA012");
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        // Activating fuhuoquedong3 is the last step; FandDidi1 and FandDidi3 through FandDidi7 end
        // the same way.
        GameObject.Find("Canvas").GetComponent<Menuzhengchang>().fuhuoquedong3.gameObject.SetActive(true);
    }

    /// <summary>
    /// Lines DUIHUA013 to 015 for player, didi and player; the middle line is held 10 s instead of
    /// 4.5 s.
    /// </summary>
    public IEnumerator FandDidi1()
    {
        yield return new WaitForSeconds(1);
        transform.position = player.position + weizhi;
        text.text = Language.Get("DUIHUA013");
        ying.text = Language.Get("DUIHUA013");
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        ani.speed = 0.4f;
        transform.position = didi.position + weizhi;
        text.text = Language.Get("DUIHUA014");
        ying.text = Language.Get("DUIHUA014");
        // Speed 0.6 makes the bubble animation take 1 / 0.6 ≈ 1.67 times as long, to go with the
        // longer hold.
        ani.speed = 0.6f;
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(10);
        // The Animator keeps its speed across Play calls, so it is reset to 1 before the next
        // line.
        ani.speed = 1f;
        transform.position = player.position + weizhi;
        text.text = Language.Get("DUIHUA015");
        ying.text = Language.Get("DUIHUA015");
        ani.speed = 1;
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        GameObject.Find("Canvas").GetComponent<Menuzhengchang>().fuhuoquedong3.gameObject.SetActive(true);
    }
    /// <summary>
    /// Starts without an initial wait and shrinks the bubble to 0.9 scale; that scale and the speed
    /// of 2 set below stay in effect afterwards, and it finishes after a 1 s wait without
    /// activating anything.
    /// </summary>
    public IEnumerator FandDidi2()
    {
        transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        ani.Play("shengliduihua", 0, 0);
        // Each frame bili grows by deltaTime × 0.4, so the loop lasts about 1 / 0.4 = 2.5 s at any
        // frame rate; at 50 fps that is 0.02 × 0.4 = 0.008 per frame, about 125 frames.
        for (float bili = 0; bili < 1; bili += Time.deltaTime * 0.4f)
        {
            // The position is recomputed every frame so the bubble follows player2; the extra
            // (-0.5, -0.2, 0) gives a net offset of (5, 3.3, 0).
            transform.position = player2.position + weizhi + new Vector3(-0.5f, -0.2f, 0); ;
            text.text = Language.Get("DUIHUA016");
            ying.text = Language.Get("DUIHUA016");
            // Yielding a plain value resumes the coroutine on the next frame.
            yield return 1;
        }
        ani.Play("shengliduihua", 0, 0);
        for (float bili = 0; bili < 1; bili += Time.deltaTime * 0.4f)
        {
            transform.position = player.position + weizhi + new Vector3(-0.5f, -0.2f, 0);
            text.text = Language.Get("DUIHUA017");
            ying.text = Language.Get("DUIHUA017");
            // Speed 2 is set on every frame of this loop, so the second line's animation runs at
            // double speed.
            ani.speed = 2f;
            yield return 1;
        }
        yield return new WaitForSeconds(1);
    }
    /// <summary>
    /// Lines DUIHUA018 to 020 alternating player, didi and player, each held 4.5 s after a 1 s
    /// delay, 14.5 s in total.
    /// </summary>
    public IEnumerator FandDidi3()
    {
        yield return new WaitForSeconds(1);
        transform.position = player.position + weizhi;
        text.text = Language.Get("DUIHUA018");
        ying.text = Language.Get("DUIHUA018");
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        transform.position = didi.position + weizhi;
        text.text = Language.Get("DUIHUA019");
        ying.text = Language.Get("DUIHUA019");
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        transform.position = player.position + weizhi;
        text.text = Language.Get("DUIHUA020");
        ying.text = Language.Get("DUIHUA020");
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        GameObject.Find("Canvas").GetComponent<Menuzhengchang>().fuhuoquedong3.gameObject.SetActive(true);
    }
    /// <summary>
    /// Four alternating lines DUIHUA021 to 024 starting with didi, 1 + 4 × 4.5 = 19 s in total.
    /// </summary>
    public IEnumerator FandDidi4()
    {
        yield return new WaitForSeconds(1);
        transform.position = didi.position + weizhi;
        text.text = Language.Get("DUIHUA021");
        ying.text = Language.Get("DUIHUA021");
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        transform.position = player.position + weizhi;
        text.text = Language.Get("DUIHUA022");
        ying.text = Language.Get("DUIHUA022");
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        transform.position = didi.position + weizhi;
        text.text = Language.Get("DUIHUA023");
        ying.text = Language.Get("DUIHUA023");
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        transform.position = player.position + weizhi;
        text.text = Language.Get("DUIHUA024");
        ying.text = Language.Get("DUIHUA024");
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        GameObject.Find("Canvas").GetComponent<Menuzhengchang>().fuhuoquedong3.gameObject.SetActive(true);
    }
    /// <summary>
    /// Same four-line didi and player pattern and timing as FandDidi4, with lines DUIHUA025 to 028.
    /// </summary>
    public IEnumerator FandDidi5()
    {
        yield return new WaitForSeconds(1);
        transform.position = didi.position + weizhi;
        text.text = Language.Get("DUIHUA025");
        ying.text = Language.Get("DUIHUA025");
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        transform.position = player.position + weizhi;
        text.text = Language.Get("DUIHUA026");
        ying.text = Language.Get("DUIHUA026");
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        transform.position = didi.position + weizhi;
        text.text = Language.Get("DUIHUA027");
        ying.text = Language.Get("DUIHUA027");
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        transform.position = player.position + weizhi;
        text.text = Language.Get("DUIHUA028");
        ying.text = Language.Get("DUIHUA028");
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        GameObject.Find("Canvas").GetComponent<Menuzhengchang>().fuhuoquedong3.gameObject.SetActive(true);
    }
    /// <summary>
    /// Six alternating lines DUIHUA029 to 034 starting with didi, 1 + 6 × 4.5 = 28 s in total.
    /// </summary>
    public IEnumerator FandDidi6()
    {
        yield return new WaitForSeconds(1);
        transform.position = didi.position + weizhi;
        text.text = Language.Get("DUIHUA029");
        ying.text = Language.Get("DUIHUA029");
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        transform.position = player.position + weizhi;
        text.text = Language.Get("DUIHUA030");
        ying.text = Language.Get("DUIHUA030");
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        transform.position = didi.position + weizhi;
        text.text = Language.Get("DUIHUA031");
        ying.text = Language.Get("DUIHUA031");
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        transform.position = player.position + weizhi;
        text.text = Language.Get("DUIHUA032");
        ying.text = Language.Get("DUIHUA032");
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        transform.position = didi.position + weizhi;
        text.text = Language.Get("DUIHUA033");
        ying.text = Language.Get("DUIHUA033");
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        transform.position = player.position + weizhi;
        text.text = Language.Get("DUIHUA034");
        ying.text = Language.Get("DUIHUA034");
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        GameObject.Find("Canvas").GetComponent<Menuzhengchang>().fuhuoquedong3.gameObject.SetActive(true);
    }
    /// <summary>
    /// Four alternating lines DUIHUA035 to 038 starting with didi, with the same timing as
    /// FandDidi4.
    /// </summary>
    public IEnumerator FandDidi7()
    {
        yield return new WaitForSeconds(1);
        transform.position = didi.position + weizhi;
        text.text = Language.Get("DUIHUA035");
        ying.text = Language.Get("DUIHUA035");
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        transform.position = player.position + weizhi;
        text.text = Language.Get("DUIHUA036");
        ying.text = Language.Get("DUIHUA036");
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        transform.position = didi.position + weizhi;
        text.text = Language.Get("DUIHUA037");
        ying.text = Language.Get("DUIHUA037");
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        transform.position = player.position + weizhi;
        text.text = Language.Get("DUIHUA038");
        ying.text = Language.Get("DUIHUA038");
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        GameObject.Find("Canvas").GetComponent<Menuzhengchang>().fuhuoquedong3.gameObject.SetActive(true);
    }

    public IEnumerator Winduihua()
    {
        yield return new WaitForSeconds(1);
        transform.position = player.position + weizhi;
        text.text = Language.Get("DUIHUA039");
        ying.text = Language.Get("DUIHUA039");
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        ani.speed = 0.6f;
        transform.position = didi.position + weizhi;
        text.text = Language.Get("DUIHUA040");
        ying.text = Language.Get("DUIHUA040");
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(10);
        transform.position = player.position + weizhi;
        text.text = Language.Get("DUIHUA041");
        ying.text = Language.Get("DUIHUA041");
        ani.speed = 1;
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        // The scale is set to 1 before activation so the box appears at full size whatever scale
        // it was left at.
        duihuaUI.transform.localScale = new Vector3(1, 1, 1);
        duihuaUI.SetActive(true);
        // Every box line in this sequence passes the localized text with false as the second
        // argument.
        duihuaUI.GetComponent<DuihuaKuangUI>().Duihuaneirong(Language.Get("DUIHUA042"), false);
        yield return new WaitForSeconds(4.5f);
        // weizhi2 puts the bubble 8 units above the speaker instead of 3.5.
        transform.position = player.position + weizhi2;
        text.text = Language.Get("DUIHUA043");
        ying.text = Language.Get("DUIHUA043");
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        duihuaUI.GetComponent<DuihuaKuangUI>().tu.sprite = duihuaUI.GetComponent<DuihuaKuangUI>().fuqin;
        duihuaUI.GetComponent<DuihuaKuangUI>().Duihuaneirong(Language.Get("DUIHUA044"), false);
        yield return new WaitForSeconds(4.5f);
        transform.position = player.position + weizhi2;
        text.text = Language.Get("DUIHUA045");
        ying.text = Language.Get("DUIHUA045");
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        duihuaUI.GetComponent<DuihuaKuangUI>().Duihuaneirong(Language.Get("DUIHUA046"), false);
        yield return new WaitForSeconds(4.5f);
        transform.position = player.position + weizhi2;
        text.text = Language.Get("DUIHUA047");
        ying.text = Language.Get("DUIHUA047");
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        transform.position = didi.position + weizhi2;
        text.text = Language.Get("DUIHUA048");
        ying.text = Language.Get("DUIHUA048");
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        duihuaUI.GetComponent<DuihuaKuangUI>().Duihuaneirong(Language.Get("DUIHUA049"), false);
        yield return new WaitForSeconds(4.5f);
        // Hiding the box ends the middle phase; the 1.5 s pause follows before the bubble lines
        // resume.
        duihuaUI.SetActive(false);

        yield return new WaitForSeconds(1.5f);

        transform.position = didi.position + weizhi;
        text.text = Language.Get("DUIHUA050");
        ying.text = Language.Get("DUIHUA050");
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        transform.position = player.position + weizhi;
        text.text = Language.Get("DUIHUA051");
        ying.text = Language.Get("DUIHUA051");
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        transform.position = didi.position + weizhi;
        text.text = Language.Get("DUIHUA052");
        ying.text = Language.Get("DUIHUA052");
        // Speed 0.6 goes with the 10 s hold, as in the earlier long lines, and is reset to 1
        // below.
        ani.speed = 0.6f;
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(10);
        ani.speed = 1;
        transform.position = player.position + weizhi;
        text.text = Language.Get("DUIHUA053");
        ying.text = Language.Get("DUIHUA053");
        ani.speed = 1f;
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        transform.position = didi.position + weizhi;
        text.text = Language.Get("DUIHUA054");
        ying.text = Language.Get("DUIHUA054");
        ani.Play("shengliduihua", 0, 0);
        yield return new WaitForSeconds(4.5f);
        // The flag key combines the stored level number, so level 3 gives "First-3". A missing key
        // reads as 0, so the first win on a level calls FirstLevelWin and stores 1, and every
        // later win calls ShengliGame.
        if (PlayerPrefs.GetInt("First-" + PlayerPrefs.GetInt("levleguanka")) == 0)
        {
            GameObject.Find("Canvas").GetComponent<Menuzhengchang>().FirstLevelWin();
            PlayerPrefs.SetInt("First-" + PlayerPrefs.GetInt("levleguanka"), 1);
        }
        else
        {
            GameObject.Find("Canvas").GetComponent<Menuzhengchang>().ShengliGame();
        }
    }
}
