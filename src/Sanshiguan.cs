/*
 * Level goal that gives each Player-tagged object its own celebration sequence, tracked in jinru,
 * so in two-runner play each runner's arrival counts. Each sequence spawns effects 0.2 s apart and
 * changes runner state partway: IDLE in Level-1, WIN elsewhere. Shenglizhixing then unlocks the
 * next level. In two-runner Level-1 play, the first arrival only sets shuangplayer and the second
 * calls ShengliGame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class Sanshiguan : MonoBehaviour {		

	public GameObject effectOnCollect;
	public float effectOnCollectTTL = 1f;
	public bool explodeOnContanct = true;
	GameObject cam;
	Vector3 vex;
	private float yanchi=0.2f;
	/// <summary>
	/// GameObjects that have already started a sequence; the list is never cleared, so each runner
	/// triggers only once.
	/// </summary>
	ArrayList jinru = new ArrayList();

	// Use this for initialization
	void Start () {
		cam=GameObject.Find("Camera/Main Camera");
		explodeOnContanct = true;	
	}
	

	Vector3 Gaibianweizhi()
	{
		vex = new Vector3 (cam.transform.position.x + Random.Range (-10, 10), cam.transform.position.y +Random.Range(-5,5), transform.position.z);
		return vex;
	}

	 /// <summary>
	 /// Spawns 11 effects 0.2 s apart. Runner states change at 1.2 s, just before the seventh
	 /// effect, and Shenglizhixing runs at 2.0 s. The pause button is taken from Menuzhengchang in
	 /// every scene.
	 /// </summary>
	 IEnumerator Youwinxiaoguo(Collider col)
	{
		if (SceneManager.GetActiveScene ().name.Equals ("Level-1")) {
			GameObject.Find ("Canvas").GetComponent<Menuzhengchang> ().player [0].winjump = false;
			GameObject.Find ("Canvas").GetComponent<Menuzhengchang> ().player [1].winjump = false;

		} else {
			GameObject.Find ("Player").GetComponent<Runner> ().winjump = false;
		}
		GameObject.Find("Canvas").GetComponent<Menuzhengchang>().zantingBtn.enabled=false;
		
			Misc2.createAndDestroy (effectOnCollect, transform.position, effectOnCollectTTL);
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
		if (SceneManager.GetActiveScene ().name.Equals ("Level-1")) {	
			GameObject.Find ("Canvas").GetComponent<Menuzhengchang> ().player [0].m_state = Runner.State.IDLE;
			GameObject.Find ("Canvas").GetComponent<Menuzhengchang> ().player [1].m_state = Runner.State.IDLE;

		} else {
			GameObject.Find ("Player").GetComponent<Runner> ().m_state = Runner.State.WIN;
		}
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
	/// In Level-1 with one runner active, it unlocks Level-(N+1). When that is 31, it also sets
	/// jialevle, shows Winduihua and starts the dialogue coroutine on the object named duihua.
	/// Example: levleguanka 30 gives k 31.
	/// </summary>
	private void Shenglizhixing(Collider col)
	{
		if ( col.gameObject.tag.Equals("Player")) {
			if (SceneManager.GetActiveScene ().name.Equals ("Level-1")) {
				if (!GameObject.Find ("Canvas").GetComponent<Menuzhengchang> ().player [1].gameObject.activeSelf) {
					int k = PlayerPrefs.GetInt ("levleguanka");
					k++;
					PlayerPrefs.SetInt ("Level-" + k, 1);
					if (k == 31) {
						PlayerPrefs.SetInt ("jialevle", 1);
						GameObject.Find ("Canvas").GetComponent<Menuzhengchang> ().Winduihua.SetActive (true);
						StartCoroutine (GameObject.Find ("duihua").GetComponent<Shengliduihua> ().Winduihua ());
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
				// Scenes other than Level-1 report the win through JinbiUIckongzhi.
				GameObject.Find ("Canvas").GetComponent<JinbiUIckongzhi> ().Tiaozhancg ();

			}
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// The first entry of each body tagged Player starts a sequence; other bodies and later
	/// entries start none.
	/// </summary>
	public void OnTriggerEnter(Collider col)
	{
		if (jinru.Contains(col.gameObject) || !col.gameObject.tag.Equals("Player")) {
			return;
		}
		// Added before the coroutine starts, so repeat entries by the same object return early.
		jinru.Add(col.gameObject);
		StartCoroutine (Youwinxiaoguo (col));
		{
			print ("---------------you win!!");
		}
	}
}
