using UnityEngine;

/// <summary>
/// Hit points. When they reach zero it dies once: issiwang is set and "onDeath" is sent to this
/// object with the Damagable. Clearing issiwang (a revive) lets it die again.
/// </summary>
public class Damagable : MonoBehaviour
{
	public float hitPoints = 10f;
	public bool issiwang = false;

	/// <summary>
	/// killNow dies whatever hit points are left. A dead object takes no damage.
	/// </summary>
	public void damage(float amount, Vector3 from, bool killNow)
	{
		if (issiwang)
		{
			return;
		}

		hitPoints -= amount;
		if (hitPoints <= 0 || killNow)
		{
			die();
		}
	}

	public void killSelf()
	{
		damage(0, transform.position, true);
	}

	void die()
	{
		issiwang = true;
		SendMessage("onDeath", this, SendMessageOptions.DontRequireReceiver);
	}
}
