/*
 * Registers a release handler on the attached UI control; a release during the reset-confirmation
 * state returns the menu to Options, raises OnPressNoButton, unblocks input and plays the menu
 * sound.
 */
using UnityEngine;

public class NoButtonControl : MonoBehaviour
{
    public static event System.Action OnPressNoButton; 

    void Start()
    {
		IUIObject mytarget = (IUIObject)GetComponent(typeof(IUIObject));
		mytarget.AddInputDelegate(NoButtonDelegate);
	}

    void NoButtonDelegate(ref POINTER_INFO ptr)
    {
        // Releases in any other menu state are ignored.
        if(ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE && MainMenuGuiManager.Instance.menuState == MainMenuGuiManager.MenuState.ResetGame)
        {
            MainMenuGuiManager.Instance.menuState = MainMenuGuiManager.MenuState.Options;

            if(OnPressNoButton != null)
                OnPressNoButton();

            UIManager.instance.blockInput = false;

            MainMenuSFX.Instance.PlaySFX();
        }
    }
} 
