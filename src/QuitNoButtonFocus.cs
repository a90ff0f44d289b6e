using UnityEngine;

/// <summary>
/// Moves gamepad hover focus onto this object when the quit-the-game event fires.
/// </summary>
public class QuitNoButtonFocus : MonoBehaviour {
	
	private void OnEnable()
	{
		MainMenuGuiManager.OnQuitTheGame += Focus;
	}
	
	private void OnDisable()
	{
		MainMenuGuiManager.OnQuitTheGame -= Focus;
	}
	
	private void Focus()
	{
        UIGamepadManager.instance.HoverFocusTo(gameObject);
	}
}
