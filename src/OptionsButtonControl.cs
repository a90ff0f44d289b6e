/*
 * Handles taps on the Options button. Only in the Default menu state does a tap switch the state
 * to Options, before raising OnPressOptionsButton so listeners already see the new state. It then
 * releases the UI input block and plays the click sound.
 */
using UnityEngine;

public class OptionsButtonControl : MonoBehaviour
{
		public static event System.Action OnPressOptionsButton;
	
		// Use this for initialization
		private void Start ()
		{
				IUIObject btn = (IUIObject)GetComponent (typeof(IUIObject));
				btn.AddInputDelegate (OptionsButtonDelegate);
		}

		private void OptionsButtonDelegate (ref POINTER_INFO ptr)
		{
				if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && 
			UnitySingleton<MainMenuGuiManager>.Instance.menuState == MainMenuGuiManager.MenuState.Default) {
						UnitySingleton<MainMenuGuiManager>.Instance.menuState = MainMenuGuiManager.MenuState.Options;
			
						//fire off event
						if (OnPressOptionsButton != null)
								OnPressOptionsButton ();

						UIManager.instance.blockInput = false;

						UnitySingleton<MainMenuSFX>.Instance.PlaySFX ();
				}
		}
}
