/*
 * Runs a reward animation each time the object is enabled. The jinbi object pulses, flies to
 * jinbitag while shrinking, and hides. The stored jinbishu total then grows by 2000 and the
 * JinbiUIckongzhi label is refreshed. The tag pulses and the object disables itself. Sounds go
 * through Audioyinyue.instence.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class Jinbidonghua : MonoBehaviour {
	public GameObject jinbi;
	public Transform jinbiweizhi;
	public Transform jinbitag;
	int jinbishu;
	// Use this for initialization
	void Start () {
	
	}
	void OnEnable(){
				// Snapshot read here; the saved value is this plus 2000, for example 500 becomes
				// 2500.
				jinbishu = PlayerPrefs.GetInt ("jinbishu");
				StartCoroutine ("XindonghuaDiyici");
		}
	// Update is called once per frame
	void Update () {
	
	}
	IEnumerator XindonghuaDiyici() {
		Audioyinyue.instence.Shuyefang ();
				iTweenExtensions.ScaleTo(jinbi, new Vector3(1.3f,1.3f,1.3f),0.1f);
				yield return new WaitForSeconds (0.1f);
				iTweenExtensions.ScaleTo(jinbi, new Vector3(0.9f,0.9f,0.9f),0.1f);
				yield return new WaitForSeconds (0.1f);
				iTweenExtensions.ScaleTo(jinbi, new Vector3(1.2f,1.2f,1.2f),0.1f);
				yield return new WaitForSeconds (0.1f);
				iTweenExtensions.ScaleTo(jinbi, new Vector3(1f,1f,1f),0.1f);
				yield return new WaitForSeconds (1);
		Audioyinyue.instence.UIyixniao (0);
				// Movement and shrink take 0.5 seconds, the same as the following wait.
				iTweenExtensions.MoveTo(jinbi, jinbitag.position,0.5f);
		iTweenExtensions.ScaleTo(jinbi, new Vector3(0.7f,0.7f,0.7f),0.5f);
				yield return new WaitForSeconds (0.5f);
		Audioyinyue.instence.Jinbis ();
				jinbi.SetActive (false);
		jinbishu+=2000;
				PlayerPrefs.SetInt ("jinbishu", jinbishu);
		// Needs an object named Canvas with a JinbiUIckongzhi component.
		GameObject.Find ("Canvas").GetComponent<JinbiUIckongzhi> ().jinbiTex.text = jinbishu + string.Empty;
		
				iTweenExtensions.ScaleTo(jinbitag.gameObject, new Vector3(1.3f,1.3f,1.3f),0.1f);
				yield return new WaitForSeconds (0.1f);
				iTweenExtensions.ScaleTo(jinbitag.gameObject, new Vector3(0.9f,0.9f,0.9f),0.1f);
				yield return new WaitForSeconds (0.1f);
				iTweenExtensions.ScaleTo(jinbitag.gameObject, new Vector3(1.2f,1.2f,1.2f),0.1f);
				yield return new WaitForSeconds (0.1f);
				iTweenExtensions.ScaleTo(jinbitag.gameObject, new Vector3(1f,1f,1f),0.1f);
				yield return new WaitForSeconds (0.1f);
				// Disabling stops the coroutine, and re-enabling repeats the reward.
				gameObject.SetActive (false);
		}
}
