/*
 * Plays background music on an object that survives scene loads, and keeps moving that object to
 * the camera on the same six-second loop as the sound manager. Before anything else, Awake asks
 * the Android runtime for the running package name and the hash of its first signing signature. It
 * quits the application when either differs from the strings set in o1 and o2.
 */
using UnityEngine;
using System.Collections;

public class Musicbeijing : MonoBehaviour {
    public AudioSource music;
    public Transform cam;
    /// <summary>
    /// Expected package name, compared exactly with getPackageName.
    /// </summary>
    public string o1;
    /// <summary>
    /// Expected signature, compared with the decimal text of the first signature's hashCode.
    /// </summary>
    public string o2;
    // Use this for initialization
    void Awake()
    {
        Player2();         //添加：签名
    }
    void Start () {
                music.Play ();
				DontDestroyOnLoad (gameObject);
				if (PlayerPrefs.GetInt ("musickaiguan") == 1) {
				} else {
						music.Play ();
				}
		StartCoroutine ("Cangen");
		}

		IEnumerator Cangen() {
				try{
			cam=GameObject.Find ("Camera").transform;
				}catch{
			
				}
				yield return new WaitForSeconds(3);
		if(Application.loadedLevelName.Equals("Level-1")||Application.loadedLevelName.Equals("JINBI")||Application.loadedLevelName.Equals("JUMP")) {
						try{
				// In the three named levels the object follows the camera; the empty catch ignores
				// a missing Camera.
				transform.position=cam.transform.position; //解决越橱问题
						}catch{
				}
				} else {
						transform.position=new Vector3(335f,1f,0f);
				}
				yield return new WaitForSeconds(3);
				// Restarting itself repeats the check every six seconds.
				StartCoroutine ("Cangen");
		}

        public void Player2()                              //添加：签名
        {
            // Uses Android Java interop, so it only works in an Android player.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject pm = jo.Call<AndroidJavaObject>("getPackageManager");
            //获取当前apk报名 用以跟之前的报名做对比
            string res = jo.Call<string>("getPackageName");
            if (res.Equals(o1)) //添加：对比包名，包名相等才继续，否者关闭
            { }
            else
            {
                Application.Quit();
            }

            //获取签名信息标识
            int GET_SIGNATURES = pm.GetStatic<int>("GET_SIGNATURES");
            //获取签名信息
            AndroidJavaObject packageinfo = pm.Call<AndroidJavaObject>("getPackageInfo", res, GET_SIGNATURES);
            //获取签名数组
            AndroidJavaObject[] signatures = packageinfo.Get<AndroidJavaObject[]>("signatures");
            // With no signatures returned, the hash comparison is skipped.
            if (signatures != null && signatures.Length > 0)
            {
                if (signatures[0].Call<int>("hashCode").ToString().Equals(o2))
                { }
                else
                {
                    Application.Quit(); //关闭游戏
                }
            }
        }
}
