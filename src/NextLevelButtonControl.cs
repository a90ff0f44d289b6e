/*
 * Adds a tap handler to this object's UI control that asks the game manager to load the next
 * level. Taps are ignored once a menu action has been selected.
 */
using UnityEngine;

public class NextLevelButtonControl : MonoBehaviour 
{	
	private UIStateToggleBtn _pauseButton;

	
	private void Start()
	{
		IUIObject obj = (IUIObject) GetComponent(typeof(IUIObject));
		obj.AddInputDelegate(this.NextLevelButtonDelegate);		
	}
	
	
	
	private void NextLevelButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && !UnitySingleton<GameManager>.Instance.hasSelectedMenuAction)
		{			
			UnitySingleton<GameManager>.Instance.LoadNextLevel();		
		}
	}	
	
}
