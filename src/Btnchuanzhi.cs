/*
 * Drives the in-level HUD. Start measures the straight-line distance from the player's start
 * marker to ChunkManager's win object. Each frame, Update turns the player's distance from the
 * start into a whole percent on two labels and raises the saved best for the current level. The
 * button handlers switch Time.timeScale, play the pause, win and death animators, and enter menu
 * states. Zanting freezes time after starting the pause animation, and Resumebtn restores time
 * before playing the pause-out clip.
 */
using UnityEngine;
using UnityEngine.UI;

public class Btnchuanzhi : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake, so it holds the most recently awakened instance for other scripts to call.
    /// </summary>
    public static Btnchuanzhi instencve;

    public GameObject playGameStateGO;

    public Animator startbtn;
    public Animator pausesds;

    public Animator win;
    public Animator deaed;

    public GameObject playState;

    public TextMesh julis;

    public Text jindu;

    public Text zuigaojindu;
    float zongchang;

    /// <summary>
    /// One percent of the start-to-win distance. It stays zero until Start runs, and it stays zero
    /// if both points coincide, which keeps Update from dividing.
    /// </summary>
    float yifen;

    public GameObject playerstartpos;

    Vector3 playerwenzhi;

    Vector3 playerstartposss;

    Vector3 winweizhi;

    GameObject weizhis;

    public GameObject playerrenwu;

    /// <summary>
    /// Prefix for the best-progress label, fetched once when the component is constructed.
    /// </summary>
    string zuigao = Language.Get("ZUIGAIFEN");

    public GameObject[] xingxingplan;

    public Text xianshizi1;
    public Text xianshizi2;

    void Awake()
    {
        instencve = this;
    }
    void Start() 
    {
        // The start position is sampled once, so moving the start marker later does not change the
        // 0% point.
        playerstartposss = playerstartpos.transform.position;

        weizhis = ChunkManager.instence.winobj;

        winweizhi = weizhis.transform.position;


        // This is a straight-line distance, not a length along the course, so a winding level
        // reports progress by how far the player is from the start as the crow flies.
        zongchang = Vector3.Distance(playerstartposss, winweizhi);

        // Example: a start-to-win distance of 250 gives 2.5 units per percent.
        yifen = zongchang / 100f;





    }

    public GameObject shipin1;
    public GameObject shipin2;
    public void Zanting()
    {

        PauseIn();
        // The pause clip is started first. Time then stops, and the clip keeps playing only
        // because Update puts that animator on unscaled time.
        Time.timeScale = 0;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Reapplied every frame so the pause animator keeps running while Time.timeScale is 0.
        pausesds.updateMode = AnimatorUpdateMode.UnscaledTime;

        playerwenzhi = playerrenwu.transform.position;

        // Measured from the cached start point to the player's current position. Straying past or
        // beside the win point can therefore read above 100%.
        float juli =  Vector3.Distance(playerstartposss,playerwenzhi);

        

        // Skips every label and save until Start has set a non-zero unit, so nothing is divided by
        // zero.
        if (yifen != 0)
        {
            // The "00" format rounds and pads. With 2.5 units per percent, a distance of 9 gives
            // 3.6, shown as "04%", and a distance of 300 gives "120%".
            julis.text = (juli/yifen).ToString("00")+"%";

            jindu.text = (juli / yifen).ToString("00") + "%";


            // "levleguanka" picks levels 1 to 12, and each level keeps its best value under
            // "levlescroN" as a whole-percent string. Any other value leaves the best label
            // untouched.
            switch (PlayerPrefs.GetInt("levleguanka"))
            {
                case 1:

                    // Seeds a first visit with "0" so that the int.Parse on the next line has a
                    // number to read.
                    if (PlayerPrefs.GetString("levlescro1") == string.Empty)
                    {
                        PlayerPrefs.SetString("levlescro1", "0");
                    }
                    

                    // Both sides are compared as integers, not strings, so "9" correctly loses to
                    // "10". Only the rounded value is stored, never the raw float.
                    if (int.Parse(PlayerPrefs.GetString("levlescro1")) < int.Parse((juli / yifen).ToString("00")))
                    {
                        PlayerPrefs.SetString("levlescro1", (juli / yifen).ToString("00"));
                    }

                    // Reads the key back, so the label shows the value just written when the
                    // record was beaten this frame.
                    zuigaojindu.text = zuigao + PlayerPrefs.GetString("levlescro1") + "%";
                    break;


                case 2:
                    // Levels 2 to 12 repeat the level-1 steps exactly, each with its own key, so a
                    // change to one case has to be repeated in all of them.
                    if (PlayerPrefs.GetString("levlescro2") == string.Empty)
                    {
                        PlayerPrefs.SetString("levlescro2", "0");
                    }
                    
                    if (int.Parse(PlayerPrefs.GetString("levlescro2")) < int.Parse((juli / yifen).ToString("00")))
                    {
                        PlayerPrefs.SetString("levlescro2", (juli / yifen).ToString("00"));
                    }

                    zuigaojindu.text = zuigao + PlayerPrefs.GetString("levlescro2") + "%";
                    break;
                case 3:
                    if (PlayerPrefs.GetString("levlescro3") == string.Empty)
                    {
                        PlayerPrefs.SetString("levlescro3", "0");
                    }
                    
                    if (int.Parse(PlayerPrefs.GetString("levlescro3")) < int.Parse((juli / yifen).ToString("00")))
                    {
                        PlayerPrefs.SetString("levlescro3", (juli / yifen).ToString("00"));
                    }

                    zuigaojindu.text = zuigao + PlayerPrefs.GetString("levlescro3") + "%";
                    break;
                case 4:
                    if (PlayerPrefs.GetString("levlescro4") == string.Empty)
                    {
                        PlayerPrefs.SetString("levlescro4", "0");
                    }
                    

                    if (int.Parse(PlayerPrefs.GetString("levlescro4")) < int.Parse((juli / yifen).ToString("00")))
                    {
                        PlayerPrefs.SetString("levlescro4", (juli / yifen).ToString("00"));
                    }

                    zuigaojindu.text = zuigao + PlayerPrefs.GetString("levlescro4") + "%";
                    break;
                case 5:
                    if (PlayerPrefs.GetString("levlescro5") == string.Empty)
                    {
                        PlayerPrefs.SetString("levlescro5", "0");
                    }
                    

                    if (int.Parse(PlayerPrefs.GetString("levlescro5")) < int.Parse((juli / yifen).ToString("00")))
                    {
                        PlayerPrefs.SetString("levlescro5", (juli / yifen).ToString("00"));
                    }

                    zuigaojindu.text = zuigao + PlayerPrefs.GetString("levlescro5") + "%";
                    break;
                case 6:
                    if (PlayerPrefs.GetString("levlescro6") == string.Empty)
                    {
                        PlayerPrefs.SetString("levlescro6", "0");
                    }
                    

                    if (int.Parse(PlayerPrefs.GetString("levlescro6")) < int.Parse((juli / yifen).ToString("00")))
                    {
                        PlayerPrefs.SetString("levlescro6", (juli / yifen).ToString("00"));
                    }

                    zuigaojindu.text = zuigao + PlayerPrefs.GetString("levlescro6") + "%";
                    break;
                case 7:
                    if (PlayerPrefs.GetString("levlescro7") == string.Empty)
                    {
                        PlayerPrefs.SetString("levlescro7", "0");
                    }
                    

                    if (int.Parse(PlayerPrefs.GetString("levlescro7")) < int.Parse((juli / yifen).ToString("00")))
                    {
                        PlayerPrefs.SetString("levlescro7", (juli / yifen).ToString("00"));
                    }

                    zuigaojindu.text = zuigao + PlayerPrefs.GetString("levlescro7") + "%";
                    break;
                case 8:
                    if (PlayerPrefs.GetString("levlescro8") == string.Empty)
                    {
                        PlayerPrefs.SetString("levlescro8", "0");
                    }
                    
                    if (int.Parse(PlayerPrefs.GetString("levlescro8")) < int.Parse((juli / yifen).ToString("00")))
                    {
                        PlayerPrefs.SetString("levlescro8", (juli / yifen).ToString("00"));
                    }

                    zuigaojindu.text = zuigao + PlayerPrefs.GetString("levlescro8") + "%";
                    break;
                case 9:
                    if (PlayerPrefs.GetString("levlescro9") == string.Empty)
                    {
                        PlayerPrefs.SetString("levlescro9", "0");
                    }
                    

                    if (int.Parse(PlayerPrefs.GetString("levlescro9")) < int.Parse((juli / yifen).ToString("00")))
                    {
                        PlayerPrefs.SetString("levlescro9", (juli / yifen).ToString("00"));
                    }

                    zuigaojindu.text = zuigao + PlayerPrefs.GetString("levlescro9") + "%";
                    break;
                case 10:
                    if (PlayerPrefs.GetString("levlescro10") == string.Empty)
                    {
                        PlayerPrefs.SetString("levlescro10", "0");
                    }
                    

                    if (int.Parse(PlayerPrefs.GetString("levlescro10")) < int.Parse((juli / yifen).ToString("00")))
                    {
                        PlayerPrefs.SetString("levlescro10", (juli / yifen).ToString("00"));
                    }

                    zuigaojindu.text = zuigao + PlayerPrefs.GetString("levlescro10") + "%";
                    break;
                case 11:
                    if (PlayerPrefs.GetString("levlescro11") == string.Empty)
                    {
                        PlayerPrefs.SetString("levlescro11", "0");
                    }
                    

                    if (int.Parse(PlayerPrefs.GetString("levlescro11")) < int.Parse((juli / yifen).ToString("00")))
                    {
                        PlayerPrefs.SetString("levlescro11", (juli / yifen).ToString("00"));
                    }

                    zuigaojindu.text = zuigao + PlayerPrefs.GetString("levlescro11") + "%";
                    break;
                case 12:
                    if (PlayerPrefs.GetString("levlescro12") == string.Empty)
                    {
                        PlayerPrefs.SetString("levlescro12", "0");
                    }
                    
                    if (int.Parse(PlayerPrefs.GetString("levlescro12")) < int.Parse((juli / yifen).ToString("00")))
                    {
                        PlayerPrefs.SetString("levlescro12", (juli / yifen).ToString("00"));
                    }

                    zuigaojindu.text = zuigao + PlayerPrefs.GetString("levlescro12") + "%";
                    break;

            }
        }



    }

    public void StartGameBtm()
    {
        // The play menu state is entered before the game manager is told to start.
        MenuStateManager.enterStateUsingGameObject(playGameStateGO);
        BaseGameManager.startGame ();
    }

    public void Shipinchuxian()
    {
        // Both objects are switched on or off together.
        if (shipin1 || shipin2)
        {
            shipin1.SetActive(true);
            shipin2.SetActive(true);
        }
    }

    public void Shipinxiaoshi()
    {

        if (shipin1 || shipin2)
        {
            shipin1.SetActive(false);
            shipin2.SetActive(false);
        }
    }

    public void Resstartbtn()
    {
        // Both branches restore normal time and play the button sound. Fuel only decides whether
        // the extra console print runs.
        if (TestTime.instence.Fuel > 0)
        {
            Time.timeScale = 1;
            Audioyinyue.instence.Btnsheng();
        }
        else
        {
            print("GUANGGAO");
            Time.timeScale = 1;
            Audioyinyue.instence.Btnsheng();
        }

    }

    public void Resumebtn()
    {
        // Time is restored before the play state is entered and the pause-out clip is played,
        // reversing the order used in Zanting.
        Time.timeScale = 1;
        Audioyinyue.instence.Btnsheng();
        MenuStateManager.enterStateUsingGameObject(playState);
        PauseOut();
    }
    public void Mianmenubtn()
    {

        Audioyinyue.instence.Btnsheng();
        // Only resumes time and plays the sound. Any scene or menu change has to happen elsewhere.
        Time.timeScale = 1;
    }


    public void PauseIn()
    {
        // Playing at normalized time 0 restarts the clip from its first frame, even if it is
        // already running.
        pausesds.Play("PauseIn", 0, 0);
    }

    public void PauseOut()
    {
        pausesds.Play("Pause", 0, 0);
    }

    public void Winchuang()
    {
        win.Play("win", 0, 0);
    }

    public void Deadssss()
    {
        // Plays the state named "win", but on the death animator, so that controller needs its own
        // state with that name.
        deaed.Play("win", 0, 0);
    }
}
