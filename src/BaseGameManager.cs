using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Static game flow: start, game over (won when the last boss dies, lost when the player leaves
/// the bounds) and damage to the current player.
/// </summary>
public class BaseGameManager : MonoBehaviour
{
	public delegate void OnGameStart();
	public delegate void OnGameOver(bool victory);

	public static event BaseGameManager.OnGameStart onGameStart;
	public static event BaseGameManager.OnGameOver onGameOver;

	static List<GameObject> m_bosses = new List<GameObject>();
	static BasePlayer m_player;
	static bool m_playerOut = false;

	public static void startGame()
	{
		m_playerOut = false;
		if (BaseGameManager.onGameStart != null)
		{
			BaseGameManager.onGameStart();
		}
	}

	static void gameOver(bool victory)
	{
		if (BaseGameManager.onGameOver != null)
		{
			BaseGameManager.onGameOver(victory);
		}
	}

	public static void spawnBoss(GameObject boss)
	{
		if (!m_bosses.Contains(boss))
		{
			m_bosses.Add(boss);
		}
	}

	/// <summary>
	/// Bosses destroyed without dying (e.g. by a scene load) are dropped before the count.
	/// </summary>
	public static void bossDie(GameObject boss)
	{
		if (m_bosses.Remove(boss))
		{
			m_bosses.RemoveAll(b => b == null);
			if (m_bosses.Count == 0)
			{
				gameOver(true);
			}
		}
	}

	public static void playerEntersBounds(BasePlayer player, string id)
	{
		m_playerOut = false;
	}

	/// <summary>
	/// Ends the game lost once; the player must enter the bounds again before it can end again.
	/// </summary>
	public static void playerOutOfBounds(BasePlayer player, string id)
	{
		if (!m_playerOut)
		{
			m_playerOut = true;
			gameOver(false);
		}
	}

	public static void registerPlayer(BasePlayer player)
	{
		m_player = player;
	}

	public static void unregisterPlayer(BasePlayer player)
	{
		if (m_player == player)
		{
			m_player = null;
		}
	}

	public static void damagePlayer(float amount)
	{
		if (m_player)
		{
			Damagable dam = m_player.GetComponent<Damagable>();
			if (dam)
			{
				dam.damage(amount, m_player.transform.position, false);
			}
		}
	}
}
