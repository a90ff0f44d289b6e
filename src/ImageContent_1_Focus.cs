/*
 * Moves gamepad hover focus onto this object when the image gallery button event fires.
 */
using UnityEngine;

public class ImageContent_1_Focus : MonoBehaviour
{
	private void OnEnable()
	{
		ImageGalleryButtonControl.OnPressImageGalleryButton += Focus;
	}
	
	private void OnDisable()
	{
		ImageGalleryButtonControl.OnPressImageGalleryButton -= Focus;
	}
	
	private void Focus()
	{
        UIGamepadManager.instance.HoverFocusTo(gameObject);
	}
}
