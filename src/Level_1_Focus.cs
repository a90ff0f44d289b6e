/*
 * Moves gamepad hover focus onto this object when the world 1 button event fires.
 */
using UnityEngine;

public class Level_1_Focus : MonoBehaviour
{
	private void OnEnable()
	{
		World_1_ButtonControl.OnPressWorld_1_Button += Focus;
	}
	
	private void OnDisable()
	{
		World_1_ButtonControl.OnPressWorld_1_Button -= Focus;
	}
	
	private void Focus()
	{
        UIGamepadManager.instance.HoverFocusTo(gameObject);
	}
}
