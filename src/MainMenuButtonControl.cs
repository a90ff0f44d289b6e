/*
 * Adds a tap handler to this object's UI control. Unless a menu action is already selected, a tap
 * asks the game manager to load the main menu and then raises OnPressMainMenuButton.
 */
using UnityEngine;

public class MainMenuButtonControl : MonoBehaviour 
{
	
	
	private UIStateToggleBtn _pauseButton;
	
	
	public static event System.Action OnPressMainMenuButton;
	

	private void Start()
	{
		IUIObject obj = (IUIObject) GetComponent(typeof(IUIObject));
		obj.AddInputDelegate(this.MainMenuButtonDelegate);		
	}
	
	
	
	private void MainMenuButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP  && !UnitySingleton<GameManager>.Instance.hasSelectedMenuAction)
		{
			UnitySingleton<GameManager>.Instance.LoadMainMenu();
			
			if(OnPressMainMenuButton != null) OnPressMainMenuButton();
		}
	}
}
