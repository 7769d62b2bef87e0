/*
 * Spawns scrolling comment texts under this object. A repeating invoke calls Kaishidanm or
 * WinKaishidanm. Each call clones the danmu prefab at danmustartpos's x on a random row, gives it
 * a random line from the danmu or windanmu text resource, and a random colour. The fields kaishi
 * and suijdzhi are shared so each new row differs from the previous one.
 */
using UnityEngine;
using UnityEngine.UI;

public class DanmuCon : MonoBehaviour {
	string filepath;
	public Transform danmustartpos;
	public GameObject danmu;
	Vector3 kaishiweizhi;
	Color yansewenzi;
	int suijdzhi,kaishi;
	// Use this for initialization
	void Start () {
		filepath = "danmu";
	}

	public void Kaishidanmu(){
		// The interval is drawn once, so every comment in this run shares one period between 0.3
		// and 0.7 seconds.
		float suiji = Random.Range (0.3f, 0.7f);
		InvokeRepeating ("Kaishidanm", 0f, suiji);
	}

	public void WinKaishidanmu(){
		float suiji = Random.Range (0.3f, 0.7f);
		InvokeRepeating ("WinKaishidanm", 0f, suiji);
	}


	// Update is called once per frame
	void Update () {
		
	}
	string ReadALine(string FileName, int linenumber)//指定读取行
	{
		TextAsset textAsset = Resources.Load(FileName) as TextAsset;
		string[] textLine = textAsset.text.Split('\n');
		// Line numbers are 1-based, and 0 yields an empty string.
		if (linenumber == 0)
		{
			return string.Empty;
		}
		return textLine[linenumber - 1];
	}
	public void Kaishidanm(){
		// Rows run from -4 to 3, so local y ranges from -80 to 60 in steps of 20.
		kaishiweizhi = new Vector3 (danmustartpos.localPosition.x, suijishu () * 20, danmustartpos.localPosition.z);
		kaishi = suijdzhi;
		GameObject danmuyansheng = (GameObject)Instantiate (danmu);
		danmuyansheng.transform.SetParent (transform);
		danmuyansheng.transform.localScale = new Vector3 (1, 1, 1);
		danmuyansheng.transform.localPosition = kaishiweizhi;
		danmuyansheng.GetComponent<Text> ().text = ReadALine(filepath,Random.Range(1,38));
		danmuyansheng.GetComponent<Text> ().color = wenzise ();
	}
	public void WinKaishidanm(){
		kaishiweizhi = new Vector3 (danmustartpos.localPosition.x, suijishu () * 20, danmustartpos.localPosition.z);
		kaishi = suijdzhi;
		GameObject danmuyansheng = (GameObject)Instantiate (danmu);
		danmuyansheng.transform.SetParent (transform);
		danmuyansheng.transform.localScale = new Vector3 (1, 1, 1);
		danmuyansheng.transform.localPosition = kaishiweizhi;
		danmuyansheng.GetComponent<Text> ().text = ReadALine("windanmu",Random.Range(1,30));
		danmuyansheng.GetComponent<Text> ().color = wenzise ();
	}
	Color wenzise(){
		switch (Random.Range (0, 7)) {
		case 0:
			yansewenzi = Color.red;
			break;
		case 1:
			yansewenzi = Color.white;
			break;
		case 2:
			yansewenzi = Color.yellow;
			break;
		case 3:
			yansewenzi = Color.green;
			break;
		case 4:
			yansewenzi = Color.blue;
			break;
		case 5:
			yansewenzi = Color.cyan;
			break;
		case 6:
			yansewenzi = Color.magenta;
			break;
		}
		return yansewenzi;
	}

	int suijishu(){
		suijdzhi = Random.Range (-4, 4);
		// The recursive call reassigns the shared field, so the value returned is the redrawn row.
		if (suijdzhi == kaishi) {
			suijishu ();
		}
		return suijdzhi;
	}
}
