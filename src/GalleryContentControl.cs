/*
 * Accepts taps only while the menu shows this item's own gallery, then compares contentId with the
 * unlocked count saved in PlayerPrefs. Items below that count raise OnClickImageContent with their
 * type and index, clear blockInput and play the click; the others play the error sound.
 */
using UnityEngine;

public class GalleryContentControl : MonoBehaviour
{
	public static event System.Action<string, int> OnClickImageContent;

	// "Image" or "Audio"; the index counts from 0 in the order the items are unlocked.
	public string contentType = "Image";
	public int contentId;

	private void Start()
	{
		IUIObject btn = (IUIObject)GetComponent(typeof(IUIObject));
		btn.AddInputDelegate(ContentButtonDelegate);
	}

	private void ContentButtonDelegate(ref POINTER_INFO ptr)
	{
		// Any contentType other than Audio is treated as an image.
		bool isAudio = contentType == "Audio";
		MainMenuGuiManager.MenuState gallery = isAudio ? MainMenuGuiManager.MenuState.AudioGallery : MainMenuGuiManager.MenuState.ImageGallery;

		if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP || UnitySingleton<MainMenuGuiManager>.Instance.menuState != gallery) return;

		// GameManager.UnlockNewItem adds each item won to these counts.
		int unlockedCount = PlayerPrefs.GetInt(isAudio ? "SavedUnlockedAudioItem" : "SavedUnlockedImageItem", 0);

		// With SavedUnlockedImageItem at 3, image ids 0 to 2 open and id 3 plays the error sound;
		// with no saved key the count is 0 and every item fails.
		if (contentId < unlockedCount)
		{
			if (OnClickImageContent != null)
				OnClickImageContent(contentType, contentId);

			UIManager.instance.blockInput = false;
			UnitySingleton<MainMenuSFX>.Instance.PlaySFX();
		}
		else
		{
			UnitySingleton<MainMenuSFX>.Instance.PlayErrorSfx();
		}
	}
}
