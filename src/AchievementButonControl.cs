/*
 * Raises a static achievement event and plays the menu sound on a tap, but only while the main
 * menu is in its Default state; it leaves the menu state unchanged.
 */
using System;
using UnityEngine;

public class AchievementButonControl : MonoBehaviour
{
    public static event Action OnPressAchievementButton; 

    private void Start() {
		IUIObject iuiObject = GetComponent(typeof(IUIObject)) as IUIObject;
		iuiObject.AddInputDelegate(AchievementButtonDelegate);
	}
	
	private void AchievementButtonDelegate( ref POINTER_INFO ptr ) {
		// Taps in any other menu state are ignored, so the button does nothing while another panel
		// is open.
		if ( ( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP )
            && UnitySingleton<MainMenuGuiManager>.Instance.menuState == MainMenuGuiManager.MenuState.Default)
        {
            if (OnPressAchievementButton != null) OnPressAchievementButton();
            UnitySingleton<MainMenuSFX>.Instance.PlaySFX();
		}
	}
}
