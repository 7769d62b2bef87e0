/*
 * Fetches time text from timeURL and keeps the day-of-month in day. When that day differs from the
 * stored DAY, it resets several daily PlayerPrefs counters. With the ZH language the network day
 * is used in an endless loop; with other languages the device clock is used instead. GetTime3 does
 * a single fetch that only updates day.
 */
using UnityEngine;
using System.Collections;

public class Wangluoshijian : MonoBehaviour {
	
	public static Wangluoshijian instence;
	public int year;
	public int mouth;
	public int day;
	public int hour;
	public int min;
	public int sec;
	private string startGameText;
	public string timeURL = "https://www.timeserver.example/time.php"; //此处为时间的网址
	// Use this for initialization
	void Awake () {
				StartCoroutine (GetTime3());
				instence = this;

				startGameText = Language.Get ("STARTGAME");
				}
	
	void Start() {
				StartCoroutine (GetTime3 ());
				if (PlayerPrefs.GetString ("YUYAN").Equals ("ZH")) {
						StartCoroutine (GetTime ());
						print ("中文");
				} else {
						StartCoroutine (GetTime2 ());
						print ("中文外的其他语言");
				}
	}

	void Update() {
		
	}
	
	IEnumerator GetTime() {
		WWW www = new WWW(timeURL);

		while(!www.isDone) {
			yield return www; 
				} 
		
		// The loop waits on the request before parsing, so day reflects the finished response.
		SplitTime(www.text);
		
		yield return new WaitForSeconds(1);
		// day stays 0 until a response parses, which skips the reset.
		if (day == 0) {
				} else if (day != PlayerPrefs.GetInt ("DAY")) {
						PlayerPrefs.SetInt ("cishu", 5);
						PlayerPrefs.SetInt ("ISFenxiang", 0);
						PlayerPrefs.SetInt ("libao", 0);
						PlayerPrefs.SetInt ("shipinbofang", 0);
			PlayerPrefs.SetInt ("shipincishu", 3);
						PlayerPrefs.SetInt ("DAY", day);
				}
		// Restarts itself, so a request goes out roughly every second for as long as the object
		// lives.
		StartCoroutine (GetTime ());
	}
	IEnumerator GetTime2() {
		yield return new WaitForSeconds (1);
				if (System.DateTime.Now.Day != PlayerPrefs.GetInt ("DAY")) {
						PlayerPrefs.SetInt ("cishu", 5);
						PlayerPrefs.SetInt ("libao", 0);
						PlayerPrefs.SetInt ("shipinbofang", 0);
			PlayerPrefs.SetInt ("shipincishu", 3);
						// Unlike the network path, this path leaves ISFenxiang untouched.
						PlayerPrefs.SetInt ("DAY", System.DateTime.Now.Day);
				}
				StartCoroutine (GetTime2 ());
	}
	
	void SplitTime(string dateTime) {
		dateTime = dateTime.Replace("-", "|");
		dateTime = dateTime.Replace(" ", "|");
		dateTime = dateTime.Replace(":", "|");
		
		// Text shaped as year-month-day hour:min:sec splits into six fields, and index 2 is the
		// day.
		string[] times = dateTime.Split("|"[0]);
		
				try {
						
						// On a short or non-numeric reply the exception is swallowed and day keeps
						// its previous value.
						day = int.Parse (times [2]);
				} catch {
		}
		}

	IEnumerator GetTime3() {
		
		WWW www = new WWW(timeURL);
		
		while(!www.isDone) {
			
			yield return www;
			
		} 
		
		SplitTime(www.text);
	}
}
