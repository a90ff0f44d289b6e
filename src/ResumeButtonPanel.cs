/*
 * Brings the inherited bottom-button panel in on pause and dismisses it on unpause.
 */
using UnityEngine;

public class ResumeButtonPanel : PauseMenuBottomButtons 
{
	private void OnEnable()
	{
		GuiManager.OnPauseTheGame += Pause;
	}	
	
	
	private void OnDisable()
	{
		GuiManager.OnPauseTheGame -= Pause;
	}	
}
