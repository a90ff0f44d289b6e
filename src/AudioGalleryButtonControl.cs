/*
 * Opens the audio gallery on a tap made while gallery selection is shown. It sets the menu state,
 * raises a static event for the panels and focus scripts, unblocks UI input and plays the menu
 * sound.
 */
using System;
using UnityEngine;
public class AudioGalleryButtonControl : MonoBehaviour
{
    public static event Action OnPressAudioGalleryButton;

    private void Start()
    {
        IUIObject iuiObject = GetComponent(typeof(IUIObject)) as IUIObject;
        iuiObject.AddInputDelegate(AudioGalleryButtonDelegate);
    }

	private void AudioGalleryButtonDelegate( ref POINTER_INFO ptr )
	{
	    // Taps from any other menu state are ignored, so the audio gallery opens only from gallery
	    // selection.
	    if ((ptr.evt != POINTER_INFO.INPUT_EVENT.TAP) ||
	        (UnitySingleton<MainMenuGuiManager>.Instance.menuState != MainMenuGuiManager.MenuState.GallerySelection)) return;
	    // The state is set before the event fires, so listeners already see AudioGallery, and the
	    // back button will return to gallery selection.
	    UnitySingleton<MainMenuGuiManager>.Instance.menuState = MainMenuGuiManager.MenuState.AudioGallery;
	    if (OnPressAudioGalleryButton != null) OnPressAudioGalleryButton();
	    UIManager.instance.blockInput = false;
	    UnitySingleton<MainMenuSFX>.Instance.PlaySFX();
	}
}
