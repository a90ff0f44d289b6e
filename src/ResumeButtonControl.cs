/*
 * Adds a tap handler that works only while the GUI manager reports the game as paused. It unpauses
 * the game and then raises OnTapResumeButton, which the pause button uses to reset its toggle
 * state.
 */
using UnityEngine;

public class ResumeButtonControl : MonoBehaviour 
{
	
	private UIStateToggleBtn _pauseButton;
	
	
	public static event System.Action OnTapResumeButton;
	

	private void Start()
	{
		IUIObject obj = (IUIObject) GetComponent(typeof(IUIObject));
		obj.AddInputDelegate(this.ResumeButtonDelegate);	
	}
	
	
	
	private void ResumeButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && UnitySingleton<GuiManager>.Instance.paused)
		{
			UnitySingleton<GuiManager>.Instance.UnPauseGame();
			
			if(OnTapResumeButton != null) OnTapResumeButton();
		}
	}
}
