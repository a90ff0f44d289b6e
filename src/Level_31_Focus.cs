/*
 * Moves gamepad hover focus onto this object when the world 4 button event fires.
 */
using UnityEngine;

public class Level_31_Focus : MonoBehaviour
{
	private void OnEnable()
	{
		World_4_ButtonControl.OnPressWorld_4_Button += Focus;
	}
	
	private void OnDisable()
	{
		World_4_ButtonControl.OnPressWorld_4_Button -= Focus;
	}
	
	private void Focus()
	{
        UIGamepadManager.instance.HoverFocusTo(gameObject);
	}
}
