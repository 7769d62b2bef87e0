using UnityEngine;

/// <summary>
/// Base of the player controllers: while enabled it is BaseGameManager's current player, and
/// every frame it calls myUpdate and then myUpdate2 with Time.deltaTime.
/// </summary>
public class BasePlayer : MonoBehaviour
{
	public float moveSpeed = 10.0f;

	public virtual void OnEnable()
	{
		BaseGameManager.registerPlayer(this);
	}

	public virtual void OnDisable()
	{
		BaseGameManager.unregisterPlayer(this);
	}

	public void Update()
	{
		float dt = Time.deltaTime;
		myUpdate(dt);
		myUpdate2(dt);
	}

	/// <summary>
	/// Per-frame hooks for subclasses; the base player does nothing in them.
	/// </summary>
	public virtual void myUpdate(float dt)
	{
	}

	public virtual void myUpdate2(float dt)
	{
	}
}
