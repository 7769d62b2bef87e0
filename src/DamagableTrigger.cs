/*
 * Damages whatever enters this trigger and then halts the player, with the response chosen by the
 * active scene's name. In "Level-1", objects named "Player" or "Player2" are damaged through the
 * matching slot of the player array on the Canvas's Menuzhengchang, and both players'
 * CharacterController and Runner are turned off before Shibaixianshi is called. Two coroutines
 * then run: Huanmantime brings Time.timeScale back up to 1, and Yanchiyincang hides the damaged
 * player's "Runner" child. In other scenes any collider carrying a Damagable is damaged and the
 * object tagged "Player" is frozen per scene. CaptureScreen renders a camera to a PNG file.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using UnityEngine.SceneManagement;
using DG.Tweening;
using HedgehogTeam.EasyTouch;

public class DamagableTrigger : MonoBehaviour {
	public float damage = 10.0f;
	// Use this for initialization
	void Start () {	
	}
	public void OnTriggerEnter(Collider col) {
		if(SceneManager.GetActiveScene().name.Equals("Level-1")){
			if(col.gameObject.name.Equals("Player")){
				// Started by name, so it runs alongside the damage and UI calls below rather than
				// before them.
				StartCoroutine("Huanmantime");
				Damagable dam = GameObject.Find ("Canvas").GetComponent<Menuzhengchang>().player[0].GetComponent<Damagable>();

				dam.damage (damage,transform.position,false);
				// Both slots are disabled, not only the one hit, so neither player keeps running
				// after the failure.
				GameObject.Find("Canvas").GetComponent<Menuzhengchang>().player[0].GetComponent<CharacterController>().enabled = false;
				GameObject.Find("Canvas").GetComponent<Menuzhengchang>().player[0].GetComponent<Runner>().enabled = false;
				GameObject.Find("Canvas").GetComponent<Menuzhengchang>().player[1].GetComponent<CharacterController>().enabled = false;
				GameObject.Find("Canvas").GetComponent<Menuzhengchang>().player[1].GetComponent<Runner>().enabled = false;
				GameObject.Find("Canvas").GetComponent<Menuzhengchang>().Shibaixianshi();
				StartCoroutine(Yanchiyincang(dam));
			}
			else if(col.gameObject.name.Equals("Player2")){
				StartCoroutine("Huanmantime");
				Damagable dam = GameObject.Find ("Canvas").GetComponent<Menuzhengchang>().player[1].GetComponent<Damagable>();
				
				dam.damage (damage,transform.position,false);
				GameObject.Find("Canvas").GetComponent<Menuzhengchang>().player[1].GetComponent<CharacterController>().enabled = false;
				GameObject.Find("Canvas").GetComponent<Menuzhengchang>().player[1].GetComponent<Runner>().enabled = false;
				GameObject.Find("Canvas").GetComponent<Menuzhengchang>().player[0].GetComponent<CharacterController>().enabled = false;
				GameObject.Find("Canvas").GetComponent<Menuzhengchang>().player[0].GetComponent<Runner>().enabled = false;

				GameObject.Find("Canvas").GetComponent<Menuzhengchang>().Shibaixianshi();
				StartCoroutine(Yanchiyincang(dam));
			}

		}else{
			// Outside "Level-1" the collider's name is not checked; anything with a Damagable is
			// damaged, but the freeze always targets the object tagged "Player".
			Damagable dam = col.gameObject.GetComponent<Damagable>();
			if(dam){
				Debug.Log ("damage" +col.gameObject.name);
				dam.damage(damage, transform.position, false);

				if(SceneManager.GetActiveScene().name.Equals("TILI")){
					GameObject.FindGameObjectWithTag("Player").GetComponent<TiliplayerLianxi>().enabled = false;
					GameObject.FindGameObjectWithTag("Player").GetComponent<CapsuleCollider>().enabled = false;
					GameObject.Find("Canvas").GetComponent<DuanlianTili>().UIchuxian();
				}else
					if(SceneManager.GetActiveScene().name.Equals("JINBI")){
						GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterController>().enabled = false;
						GameObject.Find("Canvas").GetComponent<JinbiUIckongzhi>().TiaozhanshibaiUIin();


					}else{
						GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterController>().enabled = false;
					}
			
				// Runs for every scene branch here, so the tagged player's "Runner" child is
				// hidden immediately rather than after a delay.
				GameObject.FindGameObjectWithTag("Player").transform.FindChild("Runner").gameObject.SetActive(false);

			}
		}

	}
	public void Jieping(){
		// The capture is written at the end of the frame, so the file may not exist yet when the
		// following lines run.
		Application.CaptureScreenshot("Screenshot.png");
		
		Debug.Log("Screenshot location=" + Application.persistentDataPath + "/Screenshot.png");
		
		string url = "file://" + Application.persistentDataPath + "/Screenshot.png";
	}
	IEnumerator Yanchiyincang(Damagable dam){
		// Together these wait 0.2 s of scaled time, so under the slowed timeScale set by
		// Huanmantime the real delay is longer.
		yield return new WaitForSeconds(0.15f);
		yield return new WaitForSeconds(0.05f);

		dam.transform.FindChild("Runner").gameObject.SetActive(false);
	}
	
	
	
	//图片截屏
	public Texture2D CaptureScreen(Camera c , Rect r)
	{
		// The temporary RenderTexture is sized to r, so ReadPixels below copies from its own
		// origin at r's position and size.
		RenderTexture rt = new RenderTexture((int)r.width, (int)r.height, 0);
		c.targetTexture = rt;
		c.Render();
		
		// ReadPixels reads from RenderTexture.active, so this must be set before the call and
		// cleared afterwards.
		RenderTexture.active = rt;
		Texture2D screenShot = new Texture2D((int)r.width, (int)r.height, TextureFormat.RGB24, false);
		screenShot.ReadPixels(r, 0, 0);
		screenShot.Apply();
		c.targetTexture = null;
		RenderTexture.active = null;
		MonoBehaviour.Destroy(rt);
		
		// The PNG is encoded before Compress so it comes from the uncompressed RGB24 pixels; the
		// filename uses the "levleguanka" pref, which is 0 when unset.
		byte[] bytes = screenShot.EncodeToPNG();
		screenShot.Compress(false);
		string filename = Application.persistentDataPath + "/Leveltupian" + PlayerPrefs.GetInt("levleguanka") + ".png";

		File.WriteAllBytes(filename, bytes);
		
		Debug.Log(string.Format("截屏了一张照片: {0}", filename));
		return screenShot;
	}
	IEnumerator Huanmantime(){
		float scale = 0;
		while(scale < 1){
			// Time.deltaTime is itself scaled by timeScale, so scale grows by a factor each frame;
			// at 60 fps from 1/60 that is about 1.0167 per frame, roughly 250 frames to reach 1.
			scale += Time.deltaTime;
			Time.timeScale = scale; 
			yield return 1;
		}
		
		Time.timeScale = 1.0f;
	}
}
