/*
 * Sets a Text's font by the stored YUYAN language and nudges the object 4 units up or down for the
 * default non-ZH font. Start then fills the text from Language with texKey. Fonts come from
 * TestTime.instence, so it must exist before this Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class YuanText : MonoBehaviour {

				private Text tex;
				public string texKey;
				public bool antherfontEN;
		public bool islacal;
		private Vector3 juli=new Vector3(0f,-4f,0f);
				private Vector3 juli2=new Vector3(0f,4f,0f);
		public bool isjiavex=true;
		// Use this for initialization
		void Awake () {
						tex=GetComponent<Text>();
						if(PlayerPrefs.GetString ("YUYAN").Equals("ZH")) {
								
					tex.font = TestTime.instence.zhfont;
				} else{
			if(!antherfontEN) {
				tex.font = TestTime.instence.enfont;
			// isjiavex moves it down, using local or world position by islacal; otherwise it moves
			// up in world space.
			if(isjiavex) {
				if(islacal) {
				transform.localPosition=transform.localPosition+juli;
					} else {
						transform.position=transform.position+juli;
					}
					} else {
					transform.position=transform.position+juli2;
					}
				} else {
				tex.font=TestTime.instence.enfont2;
				}
						}
				}
		
		void Start () {

								
								// Runs after Awake, so the font is already chosen when the text is
								// set.
								tex.text = Language.Get (texKey);
				}
}
