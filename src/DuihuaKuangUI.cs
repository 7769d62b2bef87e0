/*
 * Shows dialogue text one character at a time. When typing ends, it shows an OK or Next button
 * whose click runs a stored callback. PlayText restarts the ShowText coroutine, and a click on the
 * box, registered in Start, fills in the whole text early. Both entry points bind Fuhuo, which
 * starts the revive flow on the Canvas and hides the box by scaling it to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;

public class DuihuaKuangUI : MonoBehaviour {
	public GameObject okbtnobj,nextbtnobj;
	public Sprite fuqin;
	public Image tu;
	Btnanjian next, ok;
	bool quanbu = false;
	public Text text;
	delegate void Btnanjian ();
	string str = string.Empty;
	string s = string.Empty;
	
	// Update is called once per frame
	void Update () {

	}
	public void OkBtn(){
		ok ();
	}
	public void NextBtn(){
		next ();
	}
	public void Fuhuokaishi(){
		okbtnobj.SetActive (false);
		nextbtnobj.SetActive (false);
		quanbu = false;
		s = string.Empty;
		PlayText (Language.Get ("BOOK33"), new Btnanjian (Fuhuo),true);
	}
	public void Duihuaneirong(string neirong,bool isxianshi){
		okbtnobj.SetActive (false);
		nextbtnobj.SetActive (false);
		// The talk's boxes show no button; Fuhuokaishi clears the flag for the revive box.
		quanbu = true;
		s = string.Empty;
		PlayText (neirong, new Btnanjian (Fuhuo),isxianshi);
	}
	void Fuhuo(){
		GameObject.Find ("Canvas").GetComponent<Menuzhengchang> ().KaishifiuhuoBtn ();
		this.gameObject.transform.localScale = new Vector3 (0, 0, 0);
	}





	// Use this for initialization
	void Start () {
		EventTrigger trigger = gameObject.GetComponent<EventTrigger>();
		if (trigger == null) {
			trigger = gameObject.AddComponent<EventTrigger>();
		}
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerClick;
		entry.callback.AddListener(d => ShowAllText(d as PointerEventData));
		trigger.triggers.Add(entry);
	}

	void PlayText(string neirong,Btnanjian btn2,bool isok2)
	{
		str = neirong;
		// Stops an earlier typing run so it no longer appends to s.
		StopAllCoroutines ();
		StartCoroutine (ShowText (neirong.Length,btn2,isok2));
	}
	
	IEnumerator ShowText(int strLength,Btnanjian btn,bool isok)
	{
	
		for(int i=0; i<strLength; i++)
		{
			// Types one character per 0.05 s, so a 20-character line takes about one second.
			yield return new WaitForSeconds(0.05f);
			// Ends the loop once ShowAllText has copied the full string into s.
			if (s == str) break;
			s += str[i];
			text.text = s;
		}
		// isok picks which button appears and which delegate, ok or next, its click will run.
		if (quanbu == false) {
			if (isok) {
				okbtnobj.SetActive (true);
				nextbtnobj.SetActive (false);
				ok = new Btnanjian (btn);
			} else {
				okbtnobj.SetActive (false);
				nextbtnobj.SetActive (true);
				next = new Btnanjian (btn);
			}
		} else {
			okbtnobj.SetActive (false);
			nextbtnobj.SetActive (false);
		}

	}

	void ShowAllText(PointerEventData eventData)
	{
		if (s == str) 
		{
			return;
		}
		// Jumps to the full text; the running coroutine then stops typing and shows the buttons.
		s = str;
		text.text = s;
	}
}
