/*
 * A tap on the Play button counts only in the Default menu state. It then switches the state to
 * WorldSelection before raising OnPressPlayButton, so listeners see the new state, and finally
 * releases the UI input block and plays the click sound.
 */
using UnityEngine;

public class PlayButtonControl : MonoBehaviour
{
		public static event System.Action OnPressPlayButton;
	
		// Use this for initialization
		private void Start ()
		{
				IUIObject btn = (IUIObject)GetComponent (typeof(IUIObject));
				btn.AddInputDelegate (PlayButtonDelegate);
		}

		private void PlayButtonDelegate (ref POINTER_INFO ptr)
		{
				if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && 
			UnitySingleton<MainMenuGuiManager>.Instance.menuState == MainMenuGuiManager.MenuState.Default) {
						UnitySingleton<MainMenuGuiManager>.Instance.menuState = MainMenuGuiManager.MenuState.WorldSelection;
			
						//fire off event
						if (OnPressPlayButton != null)
								OnPressPlayButton ();

						UIManager.instance.blockInput = false;

						UnitySingleton<MainMenuSFX>.Instance.PlaySFX ();
				}
		}
}
