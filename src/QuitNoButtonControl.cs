/*
 * Handles the No answer on the quit prompt. A tap counts only in the QuitGame menu state; it sets
 * the state back to Default before raising OnPressQuitNoButton, then releases the UI input block
 * and plays the click sound.
 */
using UnityEngine;

public class QuitNoButtonControl : MonoBehaviour
{
		public static event System.Action OnPressQuitNoButton;

		// Use this for initialization
		private void Start ()
		{
				IUIObject btn = (IUIObject)GetComponent (typeof(IUIObject));
				btn.AddInputDelegate (QuitNoButtonDelegate);
		}

		private void QuitNoButtonDelegate (ref POINTER_INFO ptr)
		{
				if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && 
			UnitySingleton<MainMenuGuiManager>.Instance.menuState == MainMenuGuiManager.MenuState.QuitGame) {
						UnitySingleton<MainMenuGuiManager>.Instance.menuState = MainMenuGuiManager.MenuState.Default;
			
						//fire off event
						if (OnPressQuitNoButton != null)
								OnPressQuitNoButton ();

						UIManager.instance.blockInput = false;

						UnitySingleton<MainMenuSFX>.Instance.PlaySFX ();
				}
		}
}
