/*
 * After init, moves a text label at moveSpeed units per second and destroys it once ttl seconds
 * have elapsed.
 */
using UnityEngine;

public class FloatingText : MonoBehaviour {

	public float ttl = 2;
	public Vector3 moveSpeed = new Vector3(0,4,0);

	public TextMesh gt;
	float m_ttl;
	bool m_started = false;

	public void init(string str, Vector3 pos)
	{
		m_started = true;
		m_ttl = ttl;
		transform.position = pos;

		if(gt) { gt.text = str; }
	}

	public void Update()
	{
        float et = Time.deltaTime;
		// Until init sets m_started, the label neither moves nor expires.
		if(m_started)
		{
			transform.position += moveSpeed * et;
		
			m_ttl -= Time.deltaTime;

			if(m_ttl < 0) { removeMe(); }
		}
	}

	void removeMe()
	{
		Destroy(gameObject);
	}



}
