/*
 * Holds a global pause flag as 0 or 1 and mirrors it into Time.timeScale: 0 when paused, 1
 * otherwise.
 */
using UnityEngine;

public class GameConfig : MonoBehaviour 
{
	static int m_paused = 0;

	public static bool getPaused() { return m_paused == 1; }

	public static void setPaused(bool paused)
	{	
		m_paused = (paused == true ? 1: 0);
		
		if(m_paused == 1) { Time.timeScale = 0; }
		else { Time.timeScale = 1; }
	}

	public static void togglePause()
	{
		//Flip the bit
		m_paused = m_paused ^ 1;
	
		setPaused(m_paused == 1);
	}

}
