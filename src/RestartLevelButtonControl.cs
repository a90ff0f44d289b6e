/*
 * Adds a tap handler to this object's UI control. Unless a menu action is already selected, a tap
 * restarts the level through the game manager and then raises OnPressRestartButton.
 */
using UnityEngine;

public class RestartLevelButtonControl : MonoBehaviour 
{	
	private UIStateToggleBtn _pauseButton;
	
	
	public static event System.Action OnPressRestartButton;
	
	private void Start()
	{
		IUIObject obj = (IUIObject) GetComponent(typeof(IUIObject));
		obj.AddInputDelegate(this.RestartLevelButtonDelegate);		
	}
	
	
	
	private void RestartLevelButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && !UnitySingleton<GameManager>.Instance.hasSelectedMenuAction)
		{			
			UnitySingleton<GameManager>.Instance.RestartLevel();

			if(OnPressRestartButton != null) OnPressRestartButton();
		}
	}
}
