using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the registered menu states and which one is current. Only the current state draws.
/// </summary>
public class MenuStateManager : MonoBehaviour
{
	static List<BaseMenuState> m_states = new List<BaseMenuState>();
	static BaseMenuState m_currentState;

	public static void registerState(BaseMenuState state)
	{
		if (!m_states.Contains(state))
		{
			m_states.Add(state);
		}
	}

	public static void unregisterState(BaseMenuState state)
	{
		m_states.Remove(state);
		if (m_currentState == state)
		{
			m_currentState = null;
		}
	}

	public static bool isCurrentState(BaseMenuState state)
	{
		return m_currentState == state;
	}

	/// <summary>
	/// An id that no registered state has leaves the current state unchanged.
	/// </summary>
	public static void enterState(int id)
	{
		foreach (BaseMenuState state in m_states)
		{
			if (state.m_stateID == id)
			{
				m_currentState = state;
				return;
			}
		}
	}

	public static void enterStateUsingGameObject(GameObject go)
	{
		foreach (BaseMenuState state in m_states)
		{
			if (state.gameObject == go)
			{
				m_currentState = state;
				return;
			}
		}
	}
}
