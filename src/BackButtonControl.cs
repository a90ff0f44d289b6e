/*
 * Handles taps on the back button by moving the main menu one level up its state tree and calling
 * the matching MainMenuGuiManager return method, then unblocking UI input.
 */
using UnityEngine;

public class BackButtonControl : MonoBehaviour
{
    private void Start()
    {
        IUIObject iuiObject = GetComponent(typeof(IUIObject)) as IUIObject;
        iuiObject.AddInputDelegate(BackButtonDelegate);
    }

    private void BackButtonDelegate(ref POINTER_INFO ptr)
    {
        // Only taps count; presses, drags and releases are ignored.
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP) return;
        // First-level panels return to Default, level selection to world selection, reset and
        // credits to options, and the image or audio gallery to gallery selection; for example,
        // from Credits the state becomes Options and BackToOptions runs.
        if (UnitySingleton<MainMenuGuiManager>.Instance.menuState == MainMenuGuiManager.MenuState.WorldSelection
            || UnitySingleton<MainMenuGuiManager>.Instance.menuState == MainMenuGuiManager.MenuState.Options
            || UnitySingleton<MainMenuGuiManager>.Instance.menuState == MainMenuGuiManager.MenuState.GallerySelection
            || UnitySingleton<MainMenuGuiManager>.Instance.menuState == MainMenuGuiManager.MenuState.Purchasing)
        {
            // The state is assigned before the return method runs, so anything that method
            // triggers sees the new state.
            UnitySingleton<MainMenuGuiManager>.Instance.menuState = MainMenuGuiManager.MenuState.Default;
            UnitySingleton<MainMenuGuiManager>.Instance.BackToDefault();
        }
        else if (UnitySingleton<MainMenuGuiManager>.Instance.menuState == MainMenuGuiManager.MenuState.LevelSelection)
        {
            UnitySingleton<MainMenuGuiManager>.Instance.menuState = MainMenuGuiManager.MenuState.WorldSelection;
            UnitySingleton<MainMenuGuiManager>.Instance.BackToWorldSelection();
        }
        else if (UnitySingleton<MainMenuGuiManager>.Instance.menuState == MainMenuGuiManager.MenuState.ResetGame
            || UnitySingleton<MainMenuGuiManager>.Instance.menuState == MainMenuGuiManager.MenuState.Credits)
        {
            UnitySingleton<MainMenuGuiManager>.Instance.menuState = MainMenuGuiManager.MenuState.Options;
            UnitySingleton<MainMenuGuiManager>.Instance.BackToOptions();
        }
        else if (UnitySingleton<MainMenuGuiManager>.Instance.menuState == MainMenuGuiManager.MenuState.ImageGallery
            || UnitySingleton<MainMenuGuiManager>.Instance.menuState == MainMenuGuiManager.MenuState.AudioGallery)
        {
            UnitySingleton<MainMenuGuiManager>.Instance.menuState = MainMenuGuiManager.MenuState.GallerySelection;
            UnitySingleton<MainMenuGuiManager>.Instance.BackToGallerySelection();
        }
        // Runs for every tap, even when the current state matched no branch, such as Default.
        UIManager.instance.blockInput = false;
    }
}
