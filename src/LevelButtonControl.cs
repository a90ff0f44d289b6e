/*
 * Turns a release on a level-select button into a load request: Start hooks the delegate onto the
 * button's control, and a release in the level selection menu either raises OnLoadSelectedLevel
 * with levelId or, for a locked level, plays the error sound.
 */
using UnityEngine;

public class LevelButtonControl : MonoBehaviour
{
	public static event System.Action<int> OnLoadSelectedLevel;

	public int levelId;

	private void Start()
	{
		IUIObject btn = (IUIObject)GetComponent(typeof(IUIObject));
		btn.AddInputDelegate(LevelButtonDelegate);
	}

	private void LevelButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt != POINTER_INFO.INPUT_EVENT.RELEASE ||
			UnitySingleton<MainMenuGuiManager>.Instance.menuState != MainMenuGuiManager.MenuState.LevelSelection) return;

		// Level 1 is always open; the others are unlocked by finishing the level before them.
		if (levelId == 1 || PlayerPrefs.GetInt("Level_" + levelId.ToString() + "_Unlock", 0) == 1)
		{
			// Changing the state before raising the event makes any later release fail the
			// menu-state check above, so one level loads at most once.
			UnitySingleton<MainMenuGuiManager>.Instance.menuState = MainMenuGuiManager.MenuState.LevelLoading;

			if (OnLoadSelectedLevel != null)
				OnLoadSelectedLevel(levelId);

			UIManager.instance.blockInput = false;
			UnitySingleton<MainMenuSFX>.Instance.PlaySFX();
		}
		else
		{
			UnitySingleton<MainMenuSFX>.Instance.PlayErrorSfx();
		}
	}
}
