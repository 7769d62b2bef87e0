/*
 * Holds one AudioSource and a set of clips, with one method per sound, so other scripts can play
 * sounds through Audioyinyue.instence. Most methods use PlayOneShot, so overlapping sounds do not
 * cut each other off. Awake publishes the instance. Start keeps the object across scene loads,
 * applies the saved mute setting and starts a loop that keeps moving the object to the camera.
 */
using UnityEngine;
using System.Collections;

public class Audioyinyue : MonoBehaviour {

				/// <summary>
				/// Set in Awake, so callers must not use it before this object's Awake has run.
				/// </summary>
				public static Audioyinyue instence;
				public AudioSource Audioss; //属性类型是AudioSource（音频）属性名Audioss
				public AudioClip Btnaudio; //AudioClip（音剪辑）
				public AudioClip xin;//一个音剪
		public AudioClip Yanhuabaozha;
		public AudioClip jump1;
		public AudioClip jump2;
		public AudioClip jump3;
		public AudioClip jump4;
    public AudioClip shuye;
		public AudioClip fanshu;
		public AudioClip jinbi;
		public AudioClip tanhuang;
		public AudioClip xuli;
		public Transform cam;
		public AudioClip fuhuo;
		public AudioClip nizhuan;
		public AudioClip chibangsheng;
	public AudioClip sou;
	public AudioClip chu;
	public AudioClip shi;
	public AudioClip didi;
	public AudioClip daoshu;
	public AudioClip pao;
				// Use this for initialization
				void Awake () {
						instence=this;
				}

				void Start () {
		DontDestroyOnLoad (gameObject);
		// A stored 1 mutes the AudioSource on the object tagged audios; any other value, including
		// 0 for a missing key, unmutes it.
		if (PlayerPrefs.GetInt ("audiokaiguan") == 1) {
			GameObject.FindGameObjectWithTag("audios").GetComponent<AudioSource>().mute=true;
				} else {
			GameObject.FindGameObjectWithTag ("audios").GetComponent<AudioSource>().mute=false;
				}
			StartCoroutine ("Cangen");
				}
		
		IEnumerator Cangen() {
		try{
			cam=GameObject.Find ("Camera").transform;
		}catch{
			
				}
		yield return new WaitForSeconds(3);
		// In the three named levels the object jumps to the camera found before the wait;
		// elsewhere it goes to a fixed point. The empty catch blocks let a missing Camera pass
		// silently.
		if(Application.loadedLevelName.Equals("Level-1")||Application.loadedLevelName.Equals("JINBI")||Application.loadedLevelName.Equals("JUMP")) {
			try{
		transform.position=cam.transform.position;
			}catch{
				}
					} else {
					transform.position=new Vector3(335f,1f,0f);
					}
		yield return new WaitForSeconds(3);
			// Restarting itself makes the loop repeat every six seconds and re-find the camera
			// each round.
			StartCoroutine ("Cangen");
		}
				// Update is called once per frame
				void Update () {
						
				}
		public void AudioStop() {
				if (Audioss.isPlaying) {
			Audioss.Stop();
						} 
				}
				public void Btnsheng () {
						
				Audioss.PlayOneShot (Btnaudio);//Audioss属性名，.PlayOneShot播放一次，Btnaudio括号内部是要的音乐

				}
				public void Youlost() {
						Audioss.PlayOneShot(xin);
				}
		public void Yanhuabaozhasss() {
			Audioss.PlayOneShot(Yanhuabaozha,5);
				}
		public void Shuyefang() {
			
			Audioss.PlayOneShot(shuye);
				}
		public void Fanshu() {
			Audioss.PlayOneShot(fanshu);
				}
		public void Jinbis() {
			Audioss.PlayOneShot(jinbi);
				}
		public void Xuli() {
			// Play starts the source's own assigned clip, and the one-shot clip then plays on top
			// of it.
			Audioss.Play();
			Audioss.PlayOneShot(xuli);
		}
		public void  Jumps() {
			// Integer Random.Range excludes the upper bound, so this yields 1 to 4, each picking
			// its own clip at volume scale 4.
			switch(Random.Range(1,5)){
			case 1:Audioss.PlayOneShot(jump1,4);
				break;
			case 2:Audioss.PlayOneShot(jump2,4);
				break;
			case 3:Audioss.PlayOneShot(jump3,4);
				break;
			case 4:Audioss.PlayOneShot(jump4,4);
				break;
			default:Audioss.PlayOneShot(jump4,4);
				break;
				}
		}
	public void UIyixniao(int nage) {
		// Only 0 to 3 play a clip; any other value plays nothing.
		switch(nage){
		case 0:Audioss.PlayOneShot(sou);
			break;
		case 1:Audioss.PlayOneShot(chu);
			break;
		case 2:Audioss.PlayOneShot(shi);
			break;
		case 3:Audioss.PlayOneShot(didi);
			break;
				}
		}
	public void Daoshu() {
		Audioss.PlayOneShot(daoshu,5);
		}
	public void Run() //奔跑音效
	{
		Audioss.PlayOneShot(pao,4);
		}
}
