/*
 * Runs a one-time reward animation each time the object is enabled. The jinbi and xin objects
 * pulse, fly to their tag positions and hide. The stored jinbishu total then grows by 300, the
 * Menuzhengchang label is refreshed, and TestTime is given one unit and saved. The tags then pulse
 * and the object disables itself. Sounds come from Audioyinyue.instence, so that singleton must
 * already exist.
 */
using UnityEngine;
using System.Collections;

public class DIyiciyidong : MonoBehaviour {
	public GameObject jinbi;
	public GameObject xin;
	public Transform jinbiweizhi;
	public Transform xinweizhi;
	public Transform jinbitag;
	public Transform xintag;
	int jinbishu;
	// Use this for initialization
	void Start () {
	
	}
	void OnEnable(){
		// The total is read once here, and the value written later is this snapshot plus 300. For
		// example, a stored 1000 becomes 1300.
		jinbishu=PlayerPrefs.GetInt("jinbishu");
		StartCoroutine("XindonghuaDiyici");
	}
	// Update is called once per frame
	void Update () {
	
	}
	IEnumerator XindonghuaDiyici() {
		Audioyinyue.instence.Shuyefang ();
		// Four 0.1 second steps (1.3, 0.9, 1.2, then 1) make a bounce that ends at normal scale.
		iTweenExtensions.ScaleTo(xin, new Vector3(1.3f,1.3f,1.3f),0.1f);
		iTweenExtensions.ScaleTo(jinbi, new Vector3(1.3f,1.3f,1.3f),0.1f);
		yield return new WaitForSeconds (0.1f);
		iTweenExtensions.ScaleTo(xin, new Vector3(0.9f,0.9f,0.9f),0.1f);
		iTweenExtensions.ScaleTo(jinbi, new Vector3(0.9f,0.9f,0.9f),0.1f);
		yield return new WaitForSeconds (0.1f);
		iTweenExtensions.ScaleTo(xin, new Vector3(1.2f,1.2f,1.2f),0.1f);
		iTweenExtensions.ScaleTo(jinbi, new Vector3(1.2f,1.2f,1.2f),0.1f);
		yield return new WaitForSeconds (0.1f);
		iTweenExtensions.ScaleTo(xin, new Vector3(1f,1f,1f),0.1f);
		iTweenExtensions.ScaleTo(jinbi, new Vector3(1f,1f,1f),0.1f);
		yield return new WaitForSeconds (1);
		Audioyinyue.instence.UIyixniao (0);
		// Both objects move and shrink to 0.7 over 0.5 seconds, matching the wait that follows.
		iTweenExtensions.MoveTo(xin, xintag.position,0.5f);
		iTweenExtensions.MoveTo(jinbi, jinbitag.position,0.5f);
		iTweenExtensions.ScaleTo(xin, new Vector3(0.7f,0.7f,0.7f),0.5f);
		iTweenExtensions.ScaleTo(jinbi, new Vector3(0.7f,0.7f,0.7f),0.5f);
		yield return new WaitForSeconds (0.5f);
		Audioyinyue.instence.Jinbis ();
		jinbi.SetActive (false);
		xin.SetActive (false);
		// Each enable runs the coroutine again, so each enable adds another 300 and another unit.
		jinbishu+=300;
		PlayerPrefs.SetInt ("jinbishu", jinbishu);
		// Needs an object named Canvas with a Menuzhengchang component in the scene.
		GameObject.Find ("Canvas").GetComponent<Menuzhengchang>().jinbiTex.text=jinbishu+string.Empty;
		TestTime.instence.IncreseFuel (1);
		TestTime.instence.Saves ();
		iTweenExtensions.ScaleTo(xintag.gameObject, new Vector3(1.3f,1.3f,1.3f),0.1f);
		iTweenExtensions.ScaleTo(jinbitag.gameObject, new Vector3(1.3f,1.3f,1.3f),0.1f);
		yield return new WaitForSeconds (0.1f);
		iTweenExtensions.ScaleTo(xintag.gameObject, new Vector3(0.9f,0.9f,0.9f),0.1f);
		iTweenExtensions.ScaleTo(jinbitag.gameObject, new Vector3(0.9f,0.9f,0.9f),0.1f);
		yield return new WaitForSeconds (0.1f);
		iTweenExtensions.ScaleTo(xintag.gameObject, new Vector3(1.2f,1.2f,1.2f),0.1f);
		iTweenExtensions.ScaleTo(jinbitag.gameObject, new Vector3(1.2f,1.2f,1.2f),0.1f);
		yield return new WaitForSeconds (0.1f);
		Audioyinyue.instence.Youlost ();
		iTweenExtensions.ScaleTo(xintag.gameObject, new Vector3(1f,1f,1f),0.1f);
		iTweenExtensions.ScaleTo(jinbitag.gameObject, new Vector3(1f,1f,1f),0.1f);
		yield return new WaitForSeconds (0.1f);
		// Disabling the object ends the coroutine, and the next OnEnable starts the sequence over.
		gameObject.SetActive (false);
	}
}
