/*
 * Spring pad triggered by objects named Player or Player2 that carry a Runner. The layer field
 * picks the behaviour. Layers -1 and 2 launch a runner in its JUMP state to JumpHight, play the
 * spring animation, particles and sound, and tween the camera's zhengfu value. Layers 0 and 1 only
 * tween the camera. During each tween winjump is false, and it is set back to true when the tween
 * ends.
 */
using UnityEngine;
using System.Collections;

public class Tanhuang : MonoBehaviour
{
	public float JumpHight = 10;
	public int layer = -1;
	Animator ami;
	public ParticleSystem par;
	public GameObject teng;
	void Awake()
	{
		
		// The empty catch lets Awake finish when par is not assigned.
		try
		{
			
		par.playOnAwake = false;
		}
		catch
		{

		}
		
	}
	void Start()
    {

		ami = GetComponent<Animator>();
    }
	void Update()
	{
	}
	public void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.name.Equals("Player") || col.gameObject.name.Equals("Player2"))
		{
			handlePowerupCollect(col);
		}
	}

	void handlePowerupCollect(Collider col)
	{

		if (col.GetComponent<Runner>().m_state == Runner.State.JUMP)
		{
			col.GetComponent<Runner>().winjump = false;
			if (layer == -1)
			{
				ami.Play("tanhuang", 0, 0);
				col.GetComponent<Runner>().Tanhuangtiaoyue(JumpHight);

				StartCoroutine(cameraTo16(col));
				if (teng)
				{
					par.Play();
					teng.SetActive(false);
					// Invoke finds tengchusia by name, so teng reappears five seconds later.
					Invoke("tengchusia", 5);
				}
				// The sound plays only when an object tagged audios exists and its AudioSource is
				// not muted.
				if (GameObject.FindGameObjectWithTag("audios") != null && !GameObject.FindGameObjectWithTag("audios").GetComponent<AudioSource>().mute)
				{
					GetComponent<AudioSource>().PlayOneShot(Audioyinyue.instence.tanhuang, 2);
				}
			}

			else if (layer == 2)
			{
				ami.Play("tanhuang", 0, 0);
				col.GetComponent<Runner>().Tanhuangtiaoyue(JumpHight);

				StartCoroutine(cameraMinus16To0(col));
				if (teng)
				{
					par.Play();
					teng.SetActive(false);
					Invoke("tengchusia", 5);
				}
				if (GameObject.FindGameObjectWithTag("audios") != null && !GameObject.FindGameObjectWithTag("audios").GetComponent<AudioSource>().mute)
				{
					GetComponent<AudioSource>().PlayOneShot(Audioyinyue.instence.tanhuang, 2);
				}
			}

		}

		// Layers 0 and 1 act without the JUMP check, on any contact by a player.
		if (layer == 0)
		{
			col.GetComponent<Runner>().winjump = false;
			StartCoroutine(camera16To0(col));
		}

		else if (layer == 1)
		{
			col.GetComponent<Runner>().winjump = false;
			StartCoroutine(cameraToMinus16(col));
		}
	}

	IEnumerator cameraTo16(Collider col)
	{

		float bili = 0;
		while (bili < 1)
		{
			// bili grows by frame time, so this tween lasts about one second, and the double-speed
			// tweens last about half a second. Lerp clamps bili at 1, so the last value is exactly
			// 16.
			bili += Time.deltaTime;
			GameObject.Find("Camera").GetComponent<FollowPlayer>().zhengfu = Mathf.Lerp(0, 16, bili);
			yield return 0;


		}
		col.GetComponent<Runner>().winjump = true;
	}

	IEnumerator camera16To0(Collider col)
	{

		float bili = 0;
		while (bili < 1)
		{
			bili += Time.deltaTime * 2;
			GameObject.Find("Camera").GetComponent<FollowPlayer>().zhengfu = Mathf.Lerp(16, 0, bili);
			yield return 0;


		}
		col.GetComponent<Runner>().winjump = true;
	}

	IEnumerator cameraToMinus16(Collider col)
	{

		float bili = 0;
		while (bili < 1)
		{
			bili += Time.deltaTime * 2;
			GameObject.Find("Camera").GetComponent<FollowPlayer>().zhengfu = Mathf.Lerp(0, -16, bili);
			yield return 0;


		}
		col.GetComponent<Runner>().winjump = true;
	}

	IEnumerator cameraMinus16To0(Collider col)
	{

		float bili = 0;
		while (bili < 1)
		{
			bili += Time.deltaTime;
			GameObject.Find("Camera").GetComponent<FollowPlayer>().zhengfu = Mathf.Lerp(-16, 0, bili);
			yield return 0;


		}
		col.GetComponent<Runner>().winjump = true;
	}

	void tengchusia()
	{

		teng.SetActive(true);

	}

}
