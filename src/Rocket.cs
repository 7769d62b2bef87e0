using UnityEngine;

/// <summary>
/// Projectile fired by SimpleGun. It flies in a straight line, damages the first Damagable it
/// touches outside the shooter's layer and is removed then, or after ttl seconds.
/// </summary>
public class Rocket : MonoBehaviour
{
	public float damage = 10f;
	public float ttl = 5f;

	private Vector3 m_velocity;
	private int m_ownerLayer;
	private bool m_fired = false;

	public void fire(Vector3 pos, Vector3 dir, float speed, int layer)
	{
		transform.position = pos;
		transform.rotation = Quaternion.LookRotation(dir);
		m_velocity = dir.normalized * speed;
		m_ownerLayer = layer;
		m_fired = true;
		Destroy(gameObject, ttl);
	}

	void Update()
	{
		if (m_fired)
		{
			transform.position += m_velocity * Time.deltaTime;
		}
	}

	/// <summary>
	/// Other trigger volumes without a Damagable are flown through.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		if (!m_fired || col.gameObject.layer == m_ownerLayer)
		{
			return;
		}

		Damagable dam = col.GetComponent<Damagable>();
		if (dam == null && col.isTrigger)
		{
			return;
		}

		if (dam)
		{
			dam.damage(damage, transform.position, false);
		}
		Destroy(gameObject);
	}
}
