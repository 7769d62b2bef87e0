using UnityEngine;

/// <summary>
/// A menu state. It registers with MenuStateManager while enabled and draws its onGUI only while
/// it is the current state; entering another state does not deactivate it.
/// </summary>
public class BaseMenuState : MonoBehaviour
{
	public int		m_stateID;
	public GUISkin	guiSkin0;

	public virtual void OnEnable()
	{
		MenuStateManager.registerState(this);
	}

	public virtual void OnDisable()
	{
		MenuStateManager.unregisterState(this);
	}

	public void OnGUI()
	{
		if (MenuStateManager.isCurrentState(this))
		{
			onGUI();
		}
	}

	/// <summary>
	/// Drawing hook for subclasses; the base state draws nothing.
	/// </summary>
	public virtual void onGUI()
	{
	}
}
