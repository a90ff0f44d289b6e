/*
 * Handles taps on the reset-game button. Only from the Options menu state does a tap switch the
 * state to ResetGame and then raise OnPressResetButton, so listeners see the new state; it then
 * releases the input block and plays the click sound.
 */
using UnityEngine;

public class ResetGameButtonControl : MonoBehaviour
{
		public static event System.Action OnPressResetButton;
	
		// Use this for initialization
		private void Start ()
		{
				IUIObject btn = (IUIObject)GetComponent (typeof(IUIObject));
				btn.AddInputDelegate (ResetGameButtonDelegate);
		}

		private void ResetGameButtonDelegate (ref POINTER_INFO ptr)
		{
				if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && 
			UnitySingleton<MainMenuGuiManager>.Instance.menuState == MainMenuGuiManager.MenuState.Options) {
						UnitySingleton<MainMenuGuiManager>.Instance.menuState = MainMenuGuiManager.MenuState.ResetGame;
			
						//fire off event
						if (OnPressResetButton != null)
								OnPressResetButton ();

						UIManager.instance.blockInput = false;

						UnitySingleton<MainMenuSFX>.Instance.PlaySFX ();
				}
		}
}
