using UnityEngine;

/// <summary>
/// Moves gamepad hover focus onto this object when the reset-game button event fires.
/// </summary>
public class NoButtonFocus : MonoBehaviour {
	
	private void OnEnable()
	{
		ResetGameButtonControl.OnPressResetButton += Focus;
	}
	
	private void OnDisable()
	{
		ResetGameButtonControl.OnPressResetButton -= Focus;
	}
	
	private void Focus()
	{
        UIGamepadManager.instance.HoverFocusTo(gameObject);
	}
}
