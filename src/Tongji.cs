/*
 * Connects Unity to the Android activity. Awake stores the object returned by getInstance in the
 * static _plugin, starts the coroutine named zhixingd, and checks the running package. Public
 * methods forward sharing, exit, ad and purchase requests to _plugin by Java method name.
 * FenxiangOver, Buysuccess, Buysuccess2 and Goumaishibai apply results: they credit the jinbishu
 * coin total in PlayerPrefs or notify the menu and shop controllers.
 */
using UnityEngine;

public class Tongji : MonoBehaviour {

    static public Tongji instence;
    public static AndroidJavaObject _plugin;
    private string anzhuo1,anzhuo2,anzhuo3,anzhuo4;
    public string o1;
    public string o2;
    // Use this for initialization
    void Awake() {
        instence = this;
        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.zalvirio.xfaman.MainActivity"))
        {
            _plugin = playerClass.CallStatic<AndroidJavaObject>("getInstance");
        }
        // Other methods call _plugin, so it must be assigned before they run.
        StartCoroutine("zhixingd");

        getPackageName();
    }
    public void getPackageName()
    {

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject pm = jo.Call<AndroidJavaObject>("getPackageManager");

        //get包名
        string packageName = jo.Call<string>("getPackageName");
        // The app quits unless the running package name equals o1 exactly.
        if (packageName.Equals(o1))
        {
        }
        else {
            Application.Quit();
        }
        //signiture
        int GET_SIGNATURES = pm.GetStatic<int>("GET_SIGNATURES");
        // The GET_SIGNATURES flag asks PackageManager to fill the signatures array read next.
        AndroidJavaObject packgeInfo = pm.Call<AndroidJavaObject>("getPackageInfo", packageName, GET_SIGNATURES);
        AndroidJavaObject[] signatures_arr = packgeInfo.Get<AndroidJavaObject[]>("signatures");
        if (signatures_arr != null)
            if (signatures_arr.Length > 0)
            {
                int signHahscode = signatures_arr[0].Call<int>("hashCode");
                // Only the first signature is compared: its Java hashCode, as decimal text, must
                // equal o2 or the app quits. A null or empty array skips this check.
                if (signHahscode.ToString().Equals(o2))
                {
                }
                else {
                    Application.Quit();
                }
            }
    }
    void Start()
    {
        Debug.Log("Unity SDK  init completed ");
 }
        
    //分享
    public void Fenxiang()
    {
        _plugin.Call("WeixinFenxianghaoyou");
    }
    //退出游戏对话框
    public void ExitGame()
    {
        print("ExitGame");
        //退出游戏
        _plugin.Call("ExitGame");
    } 
    //初始化视频
    public void ChushihuaShipin()
    {
        _plugin.Call("startRewardVideoActivity");
    }
    //插屏广告
    public void ChapingPlay()
    {
        _plugin.Call("initPlayCP");
       
        
    }
    
   /// <summary>
   /// A share adds 10000 coins and sets ISFenxiang to 1 before the menu is told; for example, 500
   /// coins become 10500.
   /// </summary>
   void FenxiangOver()
    {
        int jinbishu = PlayerPrefs.GetInt("jinbishu");
        jinbishu = jinbishu + 10000;
        PlayerPrefs.SetInt("jinbishu", jinbishu);
        PlayerPrefs.SetInt("ISFenxiang", 1);
        
        Menuzhengchang.instece.FenxiangOver();
    }

   /// <summary>
   /// Anzhuo1 through Anzhuo4 only store the string they receive.
   /// </summary>
   void Anzhuo1(string shuju)
    {
        anzhuo1 = shuju;
    }
   void Anzhuo2(string shuju)
    {
        anzhuo2 = shuju;
    }
   void Anzhuo3(string shuju)
    {
        anzhuo3 = shuju;
    }
   void Anzhuo4(string shuju)
    {
        anzhuo4 = shuju;
    }
    #region
    //安卓内购
    public void Buy(string shangpinID)
    {
        
        
        // Only the four listed IDs reach the Java Buy method; any other ID is ignored.
        switch (shangpinID)
        {
            case "jinbi01":
                _plugin.Call("Buy", shangpinID);
                break;
            case "jinbi02":
                _plugin.Call("Buy", shangpinID);
                break;
            case "jinbi03":
                _plugin.Call("Buy", shangpinID);
                break;
            case "libao04":
                _plugin.Call("Buy", shangpinID);
                break;
                

        }
        
    }
    public void Goumaishibai()
    {
        ShopController.instence.Goumaishibai();
    }
    public void Buysuccess(string shangpin)
    {
        // Each coin pack adds 2000 coins. libao04 adds 5000 coins and five fuel points, saved at
        // once, and sets cishu to 5 before the shop is told. Unknown IDs change nothing.
        switch (shangpin)
        {
            case "jinbi01":
                int jinbishu1 = PlayerPrefs.GetInt("jinbishu");
                jinbishu1 += 2000;
                PlayerPrefs.SetInt("jinbishu", jinbishu1);
                
                break;
            case "jinbi02":
                int jinbishu2 = PlayerPrefs.GetInt("jinbishu");
                jinbishu2 += 2000;
                PlayerPrefs.SetInt("jinbishu", jinbishu2);
                
                break;
            case "jinbi03":
                int jinbishu3 = PlayerPrefs.GetInt("jinbishu");
                jinbishu3 += 2000;
                PlayerPrefs.SetInt("jinbishu", jinbishu3);
                
                break;
            case "libao04":
                int jinbishu5 = PlayerPrefs.GetInt("jinbishu");
                jinbishu5 += 5000;
                PlayerPrefs.SetInt("jinbishu", jinbishu5);
                TestTime.instence.IncreseFuel(5);
                TestTime.instence.Saves();
                PlayerPrefs.SetInt("cishu", 5);   
                ShopController.instence.LibaoGoumaiwancheng();
                   break;
        }
    }
    
    public void Buysuccess2(string shangpin)
    {
        // The argument is a coin amount as decimal text; for example, "300" raises 1200 to 1500.
        // int.Parse throws on non-numeric input.
        int jinbishu1 = PlayerPrefs.GetInt("jinbishu");
        int jinbishu2 =int.Parse(shangpin);
        jinbishu1 += jinbishu2;
        PlayerPrefs.SetInt("jinbishu", jinbishu1);
    }

    void Update()
    {
    }

}
#endregion
