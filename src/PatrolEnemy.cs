/*
 * On the first Player entry, plays a timed run of effectOnCollect spawns, switches the runner or
 * runners to WIN partway through, and then records the result in PlayerPrefs. The scene named
 * Level-1 works through the Canvas Menuzhengchang and its two runners. Any other scene uses the
 * Runner on the object named Player and the Canvas JinbiUIckongzhi. In PlayerPrefs, levleguanka
 * holds the current level, Level-N unlocks level N and First-N marks a first clear.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// Level goal. The first runner to enter plays celebration effects, sets the win state and records
/// progress once the effects finish.
/// </summary>
public class PatrolEnemy : MonoBehaviour {		
	public GameObject effectOnCollect;
	public float effectOnCollectTTL = 1f;
	public bool explodeOnContanct = true;

	 GameObject cam;
	 Vector3 vex;
	/// <summary>
	/// Seconds between effect spawns; with ten waits, the sequence takes 2 s before Shenglizhixing
	/// runs.
	/// </summary>
	private float yanchi=0.2f;
	/// <summary>
	/// Set on the first Player entry and never cleared, so the sequence runs only once for this
	/// component.
	/// </summary>
	bool shengli;

	// Use this for initialization
	void Start () {
		cam=GameObject.Find("Camera/Main Camera");
		explodeOnContanct = true;	
	}
	
	 /// <summary>
	 /// Picks a spot near the camera for an effect. Random.Range with int arguments excludes the
	 /// maximum, so the x offset is -10..9 and the y offset is -5..4. The z value comes from this
	 /// object. Example: a camera at x 100, y 3 can give (95, 7, goal z).
	 /// </summary>
	 Vector3 Gaibianweizhi()
	{
		vex = new Vector3 (cam.transform.position.x + Random.Range (-10, 10), cam.transform.position.y +Random.Range(-5,5), transform.position.z);
		return vex;
	}

   /// <summary>
   /// Spawns 11 effects 0.2 s apart, the first on the goal and the rest around the camera. winjump
   /// and the pause button are switched off first. WIN is set at 0.6 s, together with the fourth
   /// effect, and Shenglizhixing runs at 2.0 s.
   /// </summary>
   IEnumerator Youwinxiaoguo(Collider col)
	{
		if (SceneManager.GetActiveScene ().name.Equals ("Level-1")) {
			GameObject.Find ("Canvas").GetComponent<Menuzhengchang> ().player [0].winjump = false;
			GameObject.Find ("Canvas").GetComponent<Menuzhengchang> ().player [1].winjump = false;

			GameObject.Find("Canvas").GetComponent<Menuzhengchang>().zantingBtn.enabled=false;
			} else {
			GameObject.Find ("Player").GetComponent<Runner> ().winjump = false;
			GameObject.Find("Canvas").GetComponent<JinbiUIckongzhi>().zantingBtn.enabled=false;
		}
			Misc2.createAndDestroy (effectOnCollect, transform.position, effectOnCollectTTL);
			yield return new WaitForSeconds (yanchi);
			Misc2.createAndDestroy (effectOnCollect, Gaibianweizhi(), effectOnCollectTTL);
			yield return new WaitForSeconds (yanchi);
			Misc2.createAndDestroy (effectOnCollect, Gaibianweizhi(), effectOnCollectTTL);
			yield return new WaitForSeconds (yanchi);
		Misc2.createAndDestroy (effectOnCollect, Gaibianweizhi(), effectOnCollectTTL);
		if (SceneManager.GetActiveScene ().name.Equals ("Level-1")) {	
			GameObject.Find ("Canvas").GetComponent<Menuzhengchang> ().player [0].m_state = Runner.State.WIN;
			GameObject.Find ("Canvas").GetComponent<Menuzhengchang> ().player [1].m_state = Runner.State.WIN;
		} else {
			GameObject.Find ("Player").GetComponent<Runner> ().m_state = Runner.State.WIN;
		}
		yield return new WaitForSeconds (yanchi);
		Misc2.createAndDestroy (effectOnCollect, Gaibianweizhi(), effectOnCollectTTL);
		yield return new WaitForSeconds (yanchi);
		Misc2.createAndDestroy (effectOnCollect, Gaibianweizhi(), effectOnCollectTTL);
		yield return new WaitForSeconds (yanchi);
		Misc2.createAndDestroy (effectOnCollect, Gaibianweizhi(), effectOnCollectTTL);
		yield return new WaitForSeconds (yanchi);
		Misc2.createAndDestroy (effectOnCollect, Gaibianweizhi(), effectOnCollectTTL);
		yield return new WaitForSeconds (yanchi);
		Misc2.createAndDestroy (effectOnCollect, Gaibianweizhi(), effectOnCollectTTL);
		yield return new WaitForSeconds (yanchi);
		Misc2.createAndDestroy (effectOnCollect, Gaibianweizhi(), effectOnCollectTTL);
		yield return new WaitForSeconds (yanchi);
		Misc2.createAndDestroy (effectOnCollect, Gaibianweizhi(), effectOnCollectTTL);
		Shenglizhixing(col);

	}
	/// <summary>
	/// Renders c once into a temporary RenderTexture the size of r and reads the frame back. Writes
	/// it as a PNG named Leveltupian plus levleguanka in persistentDataPath, then returns the
	/// texture.
	/// </summary>
	public Texture2D CaptureScreen(Camera c, Rect r)    


	{        




		RenderTexture renderTexture = new RenderTexture((int)r.width, (int)r.height, 0); 

		c.targetTexture = renderTexture;   

		c.Render();           

		// ReadPixels copies from RenderTexture.active, so this must be set before reading.
		RenderTexture.active = renderTexture;         
		Texture2D screenShot = new Texture2D((int)r.width, (int)r.height, TextureFormat.RGB24, false);         
		screenShot.ReadPixels(r, 0, 0);          

		screenShot.Apply();

		// Clearing both lets the camera draw to the screen again before the render target is
		// destroyed.
		c.targetTexture = null;         
		RenderTexture.active = null; 




		Destroy(renderTexture);        



		// Encoding happens before Compress, so the PNG is built from the uncompressed RGB24
		// pixels.
		byte[] bytes = screenShot.EncodeToPNG();     
		screenShot.Compress(false);
		string filename = Application.persistentDataPath+"/"+"Leveltupian"+PlayerPrefs.GetInt("levleguanka")+".png";     


		System.IO.File.WriteAllBytes(filename, bytes);


		Debug.Log(string.Format("保存了一张照片: {0}", filename));              
		return screenShot;   
	}
	/// <summary>
	/// In Level-1, a first clear (First-N is 0) calls FirstLevelWin and sets First-N to 1; later
	/// clears call ShengliGame. It then unlocks Level-(N+1) and sets jialevle when that number is
	/// 30. Both runner-count branches do the same. Other scenes call Tiaozhancg. Example:
	/// levleguanka 29 unlocks Level-30.
	/// </summary>
	private void Shenglizhixing(Collider col)
	{
		if (explodeOnContanct && col.gameObject.tag.Equals("Player")) {
			if (SceneManager.GetActiveScene ().name.Equals ("Level-1")) {
				if (!GameObject.Find ("Canvas").GetComponent<Menuzhengchang> ().player [1].gameObject.activeSelf) {
					if (PlayerPrefs.GetInt ("First-" + PlayerPrefs.GetInt ("levleguanka")) == 0) {
						GameObject.Find ("Canvas").GetComponent<Menuzhengchang> ().FirstLevelWin ();
						PlayerPrefs.SetInt ("First-" + PlayerPrefs.GetInt ("levleguanka"), 1);

					} else {
						GameObject.Find ("Canvas").GetComponent<Menuzhengchang> ().ShengliGame ();
					}
					int k = PlayerPrefs.GetInt ("levleguanka");
					k++;
					PlayerPrefs.SetInt ("Level-" + k, 1);
					if (k == 30) {
						PlayerPrefs.SetInt ("jialevle", 1);

					}
				} else {
					if (PlayerPrefs.GetInt ("First-" + PlayerPrefs.GetInt ("levleguanka")) == 0) {
						GameObject.Find ("Canvas").GetComponent<Menuzhengchang> ().FirstLevelWin ();
						PlayerPrefs.SetInt ("First-" + PlayerPrefs.GetInt ("levleguanka"), 1);

					} else {
						GameObject.Find ("Canvas").GetComponent<Menuzhengchang> ().ShengliGame ();
					}
					int k = PlayerPrefs.GetInt ("levleguanka");
					k++;
					PlayerPrefs.SetInt ("Level-" + k, 1);
					if (k == 30) {
						PlayerPrefs.SetInt ("jialevle", 1);
					}
				}
			} else {
				GameObject.Find ("Canvas").GetComponent<JinbiUIckongzhi> ().Tiaozhancg ();

			}
		}
	}

	/// <summary>
	/// The first entry of a body tagged Player starts the sequence; other bodies and later entries
	/// start none.
	/// </summary>
	public void OnTriggerEnter(Collider col)
	{
		if (shengli || !col.gameObject.tag.Equals("Player")) {
			return;
		}
		// Set before the coroutine starts, so entries during the 2 s sequence return early.
		shengli = true;
		StartCoroutine (Youwinxiaoguo (col));
		{
			print ("---------------you win!!");
		}
	}
	/// <summary>
	/// Finishes a level without the trigger. With two runners in Level-1, the first call only sets
	/// shuangplayer and a later call finishes. Here jialevle is set when the unlocked level is 31.
	/// Every path ends with Runner.instence set to IDLE.
	/// </summary>
	void DebugWin(){
		if (SceneManager.GetActiveScene ().name.Equals ("Level-1")) {
			if (!GameObject.Find ("Canvas").GetComponent<Menuzhengchang> ().player [1].gameObject.activeSelf) {
				GameObject.Find ("Canvas").GetComponent<Menuzhengchang> ().ShengliGame ();

				int k = PlayerPrefs.GetInt ("levleguanka");
				k++;
				PlayerPrefs.SetInt ("Level-" + k, 1);
				if (k == 31) {
					PlayerPrefs.SetInt ("jialevle", 1);

				}
			} else if (GameObject.Find ("Canvas").GetComponent<Menuzhengchang> ().shuangplayer) {
				GameObject.Find ("Canvas").GetComponent<Menuzhengchang> ().ShengliGame ();

				int k = PlayerPrefs.GetInt ("levleguanka");
				k++;
				PlayerPrefs.SetInt ("Level-" + k, 1);
				if (k == 31) {
					PlayerPrefs.SetInt ("jialevle", 1);

				}
			} else {
				GameObject.Find ("Canvas").GetComponent<Menuzhengchang> ().shuangplayer = true;
			}
		} else {
			GameObject.Find("Canvas").GetComponent<JinbiUIckongzhi>().Tiaozhancg();

		}
		Runner.instence.m_state = Runner.State.IDLE;

	}

}
