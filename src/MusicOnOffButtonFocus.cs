/*
 * Moves gamepad hover focus onto this object whenever the options screen is shown, whether it is
 * opened, returned to, or reached after the No button.
 */
using UnityEngine;

public class MusicOnOffButtonFocus : MonoBehaviour {
	
	private void OnEnable()
	{
		OptionsButtonControl.OnPressOptionsButton += Focus;
		MainMenuGuiManager.OnBackToOptions += Focus;
		NoButtonControl.OnPressNoButton += Focus;
	}
	
	private void OnDisable()
	{
        OptionsButtonControl.OnPressOptionsButton -= Focus;
        MainMenuGuiManager.OnBackToOptions -= Focus;
        NoButtonControl.OnPressNoButton -= Focus;
	}
	
	private void Focus()
	{
        UIGamepadManager.instance.HoverFocusTo(gameObject);
	}
}
