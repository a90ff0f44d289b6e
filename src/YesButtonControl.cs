/*
 * On release while the menu is in ResetGame, moves it to LevelLoading, raises OnPressYesButton and
 * unblocks input; no menu sound is played.
 */
using UnityEngine;

public class YesButtonControl : MonoBehaviour
{
    public static event System.Action OnPressYesButton; 

    void Start()
    {
		IUIObject mytarget = (IUIObject)GetComponent(typeof(IUIObject));
		mytarget.AddInputDelegate(YesButtonDelegate);
	}

    void YesButtonDelegate(ref POINTER_INFO ptr)
    {
        if(ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE && MainMenuGuiManager.Instance.menuState == MainMenuGuiManager.MenuState.ResetGame)
        {
            // The state is set before subscribers run, so they already see LevelLoading.
            MainMenuGuiManager.Instance.menuState = MainMenuGuiManager.MenuState.LevelLoading;

            if(OnPressYesButton != null)
                OnPressYesButton();

            UIManager.instance.blockInput = false;
        }
    }   
}
