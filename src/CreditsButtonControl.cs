/*
 * Turns a tap on the Credits button into a menu change. Only while the main menu is in the Options
 * state does it set the state to Credits, raise OnPressCreditsButton, release the UI input block
 * and play the menu click sound; a tap in any other state does nothing.
 */
using UnityEngine;

public class CreditsButtonControl : MonoBehaviour
{
		public static event System.Action OnPressCreditsButton;
	
		// Use this for initialization
		private void Start ()
		{
				IUIObject btn = (IUIObject)GetComponent (typeof(IUIObject));
				btn.AddInputDelegate (CreditsButtonDelegate);
		}

		private void CreditsButtonDelegate (ref POINTER_INFO ptr)
		{
				if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && 
			UnitySingleton<MainMenuGuiManager>.Instance.menuState == MainMenuGuiManager.MenuState.Options) {
						UnitySingleton<MainMenuGuiManager>.Instance.menuState = MainMenuGuiManager.MenuState.Credits;
			
						//fire off event
						if (OnPressCreditsButton != null)
								OnPressCreditsButton ();

						UIManager.instance.blockInput = false;

						UnitySingleton<MainMenuSFX>.Instance.PlaySFX ();
				}
		}
}
