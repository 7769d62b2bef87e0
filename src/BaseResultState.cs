/*
 * Result menu state that enters itself when the game manager raises game over, listening only
 * while enabled.
 */
using UnityEngine;

public class BaseResultState : BaseMenuState
{
	public string	gameOverSTR		= "Gameover!";
	public string	restartSTR		= "Restart";
	public string	mainMenuSTR		= "Main Menu";
	
	
	public void Start()
	{
		
	}
	
	public override void OnEnable()
	{
		BaseGameManager.onGameOver += onGameOver;
		base.OnEnable();
	}
	
	public override void OnDisable()
	{
		BaseGameManager.onGameOver -= onGameOver;
		base.OnDisable();
	}

	/// <summary>
	/// The victory flag is ignored, so wins and losses both enter this state.
	/// </summary>
	void onGameOver( bool vic )
	{
		MenuStateManager.enterState(m_stateID);
	}
}
