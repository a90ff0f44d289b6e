/*
 * Reacts to taps on the restore button only in the Options menu state. Unlike the other menu
 * buttons, it leaves the menu state unchanged; it only raises OnPressRestoreButton, releases the
 * UI input block and plays the click sound.
 */
using UnityEngine;

public class RestoreButtonControl : MonoBehaviour
{
		public static event System.Action OnPressRestoreButton;
	
		// Use this for initialization
		private void Start ()
		{
				IUIObject btn = (IUIObject)GetComponent (typeof(IUIObject));
				btn.AddInputDelegate (PlayButtonDelegate);
		}

		private void PlayButtonDelegate (ref POINTER_INFO ptr)
		{
				if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && 
						UnitySingleton<MainMenuGuiManager>.Instance.menuState == MainMenuGuiManager.MenuState.Options) {
			
						//fire off event
						if (OnPressRestoreButton != null)
								OnPressRestoreButton ();

						UIManager.instance.blockInput = false;

						UnitySingleton<MainMenuSFX>.Instance.PlaySFX ();
				}
		}
}
