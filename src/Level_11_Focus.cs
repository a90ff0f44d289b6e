/*
 * Moves gamepad hover focus onto this object when the world 2 button event fires.
 */
using UnityEngine;

public class Level_11_Focus : MonoBehaviour
{
	private void OnEnable()
	{
		World_2_ButtonControl.OnPressWorld_2_Button += Focus;
	}
	
	private void OnDisable()
	{
		World_2_ButtonControl.OnPressWorld_2_Button -= Focus;
	}
	
	private void Focus()
	{
        UIGamepadManager.instance.HoverFocusTo(gameObject);
	}
}
