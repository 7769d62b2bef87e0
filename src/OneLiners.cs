/*
 * Plays a random one-shot clip from audioClips through this object's AudioSource, using a
 * ListPicker created lazily for the array length.
 */
using UnityEngine;

public class OneLiners : MonoBehaviour {

	public AudioClip[] audioClips;
	private ListPicker m_listPicker;

	private void init()
	{
		if (m_listPicker == null)
		{
			m_listPicker = new ListPicker(audioClips.Length);
		}
	}
	
	/**
	* Plays random clip form the audioClips array 
	**/
	public void playRandomClip()
	{
		init();

		if (GetComponent<AudioSource>())
		{
			int index = m_listPicker.pickRandomIndex();
			GetComponent<AudioSource>().PlayOneShot(audioClips[index]);
		}
	}
}
