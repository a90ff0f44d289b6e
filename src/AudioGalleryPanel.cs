/*
 * Fades the audio gallery panel in on its button event and out on return to gallery selection,
 * using FadeInPanel and FadeOutPanel inherited from GalleryPanels.
 */
using UnityEngine;

public class AudioGalleryPanel : GalleryPanels
{
	private void OnEnable()
	{
		MainMenuGuiManager.OnBackToGallerySelection += FadeOutPanel;
		AudioGalleryButtonControl.OnPressAudioGalleryButton += FadeInPanel;
	}
	
	private void OnDisable()
	{
        MainMenuGuiManager.OnBackToGallerySelection -= FadeOutPanel;
		AudioGalleryButtonControl.OnPressAudioGalleryButton -= FadeInPanel;
	}
}
