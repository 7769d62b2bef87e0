/*
 * Picks a Text's font by the stored YUYAN language and, for the default non-ZH font, shifts it 4
 * world units down or up by isxiamov. Fonts come from TestTime.instence, which must exist before
 * this Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class Zitizhuanh : MonoBehaviour {

				private Text tex;
				public bool antherfontEN;
				private Vector3 juli=new Vector3(0f,-4f,0f);
				private Vector3 juli2=new Vector3(0f,4f,0f);
		public bool isxiamov=true;

		// Use this for initialization
		void Awake () {
						tex=GetComponent<Text>();
						if(PlayerPrefs.GetString ("YUYAN").Equals("ZH")) {
								
					tex.font = TestTime.instence.zhfont;
				} else{
			if(!antherfontEN) {
				tex.font = TestTime.instence.enfont;
				if(isxiamov) {
				transform.position=transform.position+juli;
					} else {
						transform.position=transform.position+juli2;
					}
				} else {
				// The alternate English font keeps the original position.
				tex.font=TestTime.instence.enfont2;
				}
						}
				}
		
		// Update is called once per frame
		void Update () {
				}
}
