/*
 * Moves gamepad hover focus onto this object on return to Default or when the quit prompt is
 * declined.
 */
using UnityEngine;

public class PlayButtonFocus : MonoBehaviour {
	
	private void OnEnable()
	{
		MainMenuGuiManager.OnBackToDefault += Focus;
        QuitNoButtonControl.OnPressQuitNoButton += Focus;
	}
	
	private void OnDisable()
	{
		MainMenuGuiManager.OnBackToDefault -= Focus;
        QuitNoButtonControl.OnPressQuitNoButton -= Focus;
	}
	
	private void Focus()
	{
        UIGamepadManager.instance.HoverFocusTo(gameObject);
	}
}
