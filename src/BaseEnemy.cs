using UnityEngine;

/// <summary>
/// Base of the enemies. Each frame: find the target by playerName if it is not known, preThink,
/// then think with the vector to m_targetPos, its length and dt. Without a target it waits.
/// </summary>
public class BaseEnemy : MonoBehaviour
{
	public string playerName = "Player";
	public float attackRange = 10f;
	public float agroRange = -1f;

	protected GameObject m_target;
	protected Vector3 m_targetPos;
	protected Damagable m_damagable;

	public void Start()
	{
		m_damagable = GetComponent<Damagable>();
	}

	public void Update()
	{
		if (m_target == null)
		{
			m_target = GameObject.Find(playerName);
			if (m_target == null)
			{
				return;
			}
		}

		preThink();
		Vector3 vec = m_targetPos - transform.position;
		think(vec, vec.magnitude, Time.deltaTime);
	}

	public virtual void preThink()
	{
		if (m_target)
		{
			m_targetPos = m_target.transform.position;
		}
	}

	/// <summary>
	/// Decision hook for subclasses; the base enemy does nothing.
	/// </summary>
	public virtual void think(Vector3 vec, float d0, float dt)
	{
	}

	public void stop()
	{
		Rigidbody rb = GetComponent<Rigidbody>();
		if (rb)
		{
			rb.velocity = Vector3.zero;
		}
	}
}
