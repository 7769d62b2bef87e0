/*
 * Pauses play on Escape by zeroing the time scale and entering this menu state, then draws a
 * three-button menu around the transform's position. Every button restores the time scale, only
 * Resume returns to the play state, and game over blocks both pausing and drawing.
 */
using UnityEngine;

public class BasePauseState : BaseMenuState
{
	public int			levelSceneIndex;
	public Texture		backgroundTexture;
	public GameObject	playState;
	public string		restartSTR		= "Restart level";
	public string		resumeSTR		= "Resume";
	public string		mainMenuSTR		= "Main Menu";
	public float		regularTimeScale	= 1.0f;
	
	/// <summary>
	/// Set by the game-over event and never reset in this class.
	/// </summary>
	bool m_gameover = false;
	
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
	
	public void onGameOver(bool vic)
	{	
		m_gameover = true;
	}
	
	public void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape) && !m_gameover)
		{
			Time.timeScale = 0;
			MenuStateManager.enterState(m_stateID);
		}
	}
	
	void unapuseGame()
	{
		Time.timeScale = regularTimeScale;
	}
	
    public override void onGUI()
    {
    	// Buttons are centered on x, so x = 0.5 spans 0.35 to 0.65 in screenRect's units.
    	var x = transform.position.x;
    	var y	= transform.position.y;
    	
    	
    	if (!m_gameover)
    	{
		    if(backgroundTexture) 
		        GUI.DrawTexture( GUIHelper.screenRect(0, 0, 1, 1), backgroundTexture );
		        
		    GUI.skin = guiSkin0;
		    
		    if(GUI.Button( GUIHelper.screenRect(x - 0.15f, y - 0.15f, 0.3f, 0.1f), restartSTR))
		    {
		      unapuseGame();
		    }
		    
		    if(GUI.Button( GUIHelper.screenRect(x - 0.15f, y + 0.0f, 0.3f, 0.1f), resumeSTR))
		    {
		      unapuseGame();
		      MenuStateManager.enterStateUsingGameObject(playState);
		    }
		    
		    if(GUI.Button( GUIHelper.screenRect(x - 0.15f, y + 0.15f, 0.3f, 0.1f), mainMenuSTR))
		    {
		      unapuseGame();
		    }
		    
		}
    }
}
