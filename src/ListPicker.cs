using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Picks indices 0..count-1 at random, each once, before any index repeats.
/// </summary>
public class ListPicker
{
	private int m_count;
	private List<int> m_remaining = new List<int>();

	public ListPicker(int count)
	{
		m_count = count;
	}

	/// <summary>
	/// Returns -1 when the count is zero.
	/// </summary>
	public int pickRandomIndex()
	{
		if (m_count <= 0)
		{
			return -1;
		}

		if (m_remaining.Count == 0)
		{
			for (int i = 0; i < m_count; i++)
			{
				m_remaining.Add(i);
			}
		}

		int k = Random.Range(0, m_remaining.Count);
		int index = m_remaining[k];
		m_remaining.RemoveAt(k);
		return index;
	}
}
