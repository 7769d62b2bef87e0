/*
 * Drives two speech bubbles, each with a text for the ZH language and another for any other
 * language. Awake shows only the set that matches the stored YUYAN setting. Bofangduihua replays
 * the bubble entry animations, stops any running script and starts one of two timed dialogue
 * coroutines, or none. Each line is written to both texts of a bubble before its animation
 * restarts. The first script also crossfades the playerdidi animation.
 */
using UnityEngine;
using System.Collections;

public class DuihuaDaima : MonoBehaviour {
	public Animator duihua1;
	public Animator duihua2;
	public TextMesh neirong1;
	public TextMesh neirong2;
	public TextMesh neirongen1;
	public TextMesh neirongen2;
	public Animation playerdidi;
	public AnimationClip idle;
	public AnimationClip didi;
	// Use this for initialization
	void Awake () {
		if (PlayerPrefs.GetString ("YUYAN").Equals ("ZH")) {
			neirong1.gameObject.SetActive(true);
			neirong2.gameObject.SetActive(true);
			neirongen1.gameObject.SetActive(false);
			neirongen2.gameObject.SetActive(false);
				} else {
						neirong1.gameObject.SetActive (false);
						neirong2.gameObject.SetActive (false);
				neirongen1.gameObject.SetActive(true);
				neirongen2.gameObject.SetActive(true);
				}
		}
	
	void Start () {
		
		}
	
	void Update () {
	
	}

	void player1(string wenzi) {
		// Both texts get the same string, so switching the visible set needs no re-send.
		neirong1.text = wenzi;
		neirongen1.text = wenzi;
		// Layer 0 at normalized time 0 restarts the state even if it is already playing.
		duihua1.Play("duihua",0,0);
		}
	void player2(string wenzi) {
		neirong2.text = wenzi;
		neirongen2.text = wenzi;
		duihua2.Play("duihua2",0,0);
		}
	IEnumerator duihualiucheng1() {
		yield return new WaitForSeconds(1);
		player1 (Language.Get("DUIHUA001"));
		playAnimation(didi,true);
		yield return new WaitForSeconds (3.5f);
		playAnimation(idle,true);
			// playAnimation set idle to ClampForever, and this overrides it to Loop.
			playerdidi[idle.name].wrapMode=WrapMode.Loop;
		yield return new WaitForSeconds (1.5f);
		player2 (Language.Get("DUIHUA002"));
		yield return new WaitForSeconds (5);
		player1 (Language.Get("DUIHUA003"));
		yield return new WaitForSeconds (5);
		player2 (Language.Get("DUIHUA004"));
	}
	IEnumerator duihualiucheng2() {
		yield return new WaitForSeconds(1);
		player1 (Language.Get("DUIHUA005"));
		yield return new WaitForSeconds (5);
		player2 (Language.Get("DUIHUA006"));
		yield return new WaitForSeconds (5);
		player1 (Language.Get("DUIHUA007"));
		yield return new WaitForSeconds (5);
		player2 (Language.Get("DUIHUA008"));
		yield return new WaitForSeconds (5);
		player1 (Language.Get("DUIHUA009"));
	}
	public void Bofangduihua() {
		// Random.Range(0, 100) returns 0 to 99, so the check below always passes.
		int bili = Random.Range (0, 100);
		duihua1.Play ("duihuachu", 0, 0);
		duihua2.Play ("duihua2chu", 0, 0);
		// Stopping by name matches the string-started coroutines, so a new call never runs two
		// scripts at once.
		StopCoroutine ("duihualiucheng1");
		StopCoroutine ("duihualiucheng2");

		if (bili < 100) {
						// Returns 0 to 2: the first script, the second, or no dialogue at all,
						// each one in three.
						switch (Random.Range (0, 3)) {
						case 0:
								StartCoroutine ("duihualiucheng1");
								break;
						case 1:
								StartCoroutine ("duihualiucheng2");
								break;
			case 2:
								break;

						}
				}
		}
	private void playAnimation(AnimationClip ac,bool clampForever)
	{
		// Does nothing when the Animation or the clip is unassigned.
		if(playerdidi&&ac)
		{
			if(clampForever)
				playerdidi[ac.name].wrapMode=WrapMode.ClampForever;
			playerdidi.CrossFade(ac.name);
		}
	}
	}
