/*
 * Shows the inherited bottom-button panel when the game manager calls the buttons panel.
 */
using UnityEngine;

public class NextLevelButtonPanel : PauseMenuBottomButtons
{
	private void OnEnable()
	{
		GameManager.OnCallButtonsPanel += EndOfLevel;
	}	
	
	
	private void OnDisable()
	{
		GameManager.OnCallButtonsPanel -= EndOfLevel;
	}
}
