/*
 * Moves gamepad hover focus onto this object when play is pressed or the menu returns to world
 * selection.
 */
using UnityEngine;

public class World_1Focus : MonoBehaviour
{
	void OnEnable()
	{
        PlayButtonControl.OnPressPlayButton += Focus;
        MainMenuGuiManager.OnBackToWorldSelection += Focus;
	}
	
	void OnDisable()
	{
        PlayButtonControl.OnPressPlayButton -= Focus;
        MainMenuGuiManager.OnBackToWorldSelection -= Focus;
	}
	
	private void Focus()
	{
        UIGamepadManager.instance.HoverFocusTo(gameObject);
	}
}
