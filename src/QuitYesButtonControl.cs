/*
 * On release while the menu is in the QuitGame state, moves it to GameIsClosing, raises
 * OnPressQuitYesButton and unblocks input; no menu sound is played.
 */
using UnityEngine;

public class QuitYesButtonControl : MonoBehaviour
{
    public static event System.Action OnPressQuitYesButton; 

    void Start()
    {
		IUIObject mytarget = (IUIObject)GetComponent(typeof(IUIObject));
		mytarget.AddInputDelegate(QuitYesButtonDelegate);
	}

    void QuitYesButtonDelegate(ref POINTER_INFO ptr)
    {
        if(ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE && MainMenuGuiManager.Instance.menuState == MainMenuGuiManager.MenuState.QuitGame)
        {
            // The state changes before the event is raised, so subscribers already see
            // GameIsClosing.
            MainMenuGuiManager.Instance.menuState = MainMenuGuiManager.MenuState.GameIsClosing;

            if(OnPressQuitYesButton != null)
                OnPressQuitYesButton();

            UIManager.instance.blockInput = false;
        }
    }
}
