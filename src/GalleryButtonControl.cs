/*
 * Reacts to a tap only while the main menu is in Default: it switches menuState to
 * GallerySelection, raises OnPressGalleryButton, clears UIManager's blockInput and plays the
 * click. Other pointer events and other states are ignored.
 */
using UnityEngine;

public class GalleryButtonControl : MonoBehaviour
{
	public static event System.Action OnPressGalleryButton;

	private void Start()
	{
		IUIObject btn = (IUIObject)GetComponent(typeof(IUIObject));
		btn.AddInputDelegate(GalleryButtonDelegate);
	}

	private void GalleryButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP &&
			UnitySingleton<MainMenuGuiManager>.Instance.menuState == MainMenuGuiManager.MenuState.Default)
		{
			UnitySingleton<MainMenuGuiManager>.Instance.menuState = MainMenuGuiManager.MenuState.GallerySelection;

			if (OnPressGalleryButton != null)
				OnPressGalleryButton();

			UIManager.instance.blockInput = false;
			UnitySingleton<MainMenuSFX>.Instance.PlaySFX();
		}
	}
}
