/*
 * Moves the menu from GallerySelection to ImageGallery on a tap: it sets menuState, raises
 * OnPressImageGalleryButton, clears UIManager's blockInput and plays the click. Taps in any other
 * state do nothing.
 */
using UnityEngine;

public class ImageGalleryButtonControl : MonoBehaviour
{
	public static event System.Action OnPressImageGalleryButton;

	private void Start()
	{
		IUIObject btn = (IUIObject)GetComponent(typeof(IUIObject));
		btn.AddInputDelegate(ImageGalleryButtonDelegate);
	}

	private void ImageGalleryButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP &&
			UnitySingleton<MainMenuGuiManager>.Instance.menuState == MainMenuGuiManager.MenuState.GallerySelection)
		{
			UnitySingleton<MainMenuGuiManager>.Instance.menuState = MainMenuGuiManager.MenuState.ImageGallery;

			if (OnPressImageGalleryButton != null)
				OnPressImageGalleryButton();

			UIManager.instance.blockInput = false;
			UnitySingleton<MainMenuSFX>.Instance.PlaySFX();
		}
	}
}
