/*
 * Ties the inherited bottom-button panel to pause changes and to the game manager's buttons-panel
 * call.
 */
using UnityEngine;

public class RestartButtonPanel : PauseMenuBottomButtons 
{
   private void OnEnable()
	{
		GuiManager.OnPauseTheGame += Pause;		
		GameManager.OnCallButtonsPanel += EndOfLevel;
	}	
	
	
	private void OnDisable()
	{
		GuiManager.OnPauseTheGame -= Pause;		
		GameManager.OnCallButtonsPanel -= EndOfLevel;
	}
}
