/*
 * Moves gamepad hover focus onto this object when the audio gallery button event fires.
 */
using UnityEngine;

public class AudioContent_1_Focus : MonoBehaviour
{
	private void OnEnable()
	{
		AudioGalleryButtonControl.OnPressAudioGalleryButton += Focus;
	}
	
	private void OnDisable()
	{
		AudioGalleryButtonControl.OnPressAudioGalleryButton -= Focus;
	}
	
	private void Focus()
	{
        UIGamepadManager.instance.HoverFocusTo(gameObject);
	}
}
