/*
 * Moves gamepad hover focus onto this object when the gallery opens or the menu returns to gallery
 * selection.
 */
using UnityEngine;

public class ImageGalleryFocus : MonoBehaviour
{
	private void OnEnable()
	{
		GalleryButtonControl.OnPressGalleryButton += Focus;
		MainMenuGuiManager.OnBackToGallerySelection += Focus;
	}
	
	private void OnDisable()
	{
		GalleryButtonControl.OnPressGalleryButton -= Focus;
		MainMenuGuiManager.OnBackToGallerySelection -= Focus;
	}
	
	private void Focus()
	{
        UIGamepadManager.instance.HoverFocusTo(gameObject);
	}
}
