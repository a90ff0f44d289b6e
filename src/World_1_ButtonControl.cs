/*
 * On release while the menu is in WorldSelection, switches it to LevelSelection, raises
 * OnPressWorld_1_Button, unblocks input and plays the menu sound.
 */
using UnityEngine;

public class World_1_ButtonControl : MonoBehaviour
{
    public static event System.Action OnPressWorld_1_Button; 

    void Start()
    {
		IUIObject mytarget = (IUIObject)GetComponent(typeof(IUIObject));
		mytarget.AddInputDelegate(WorldButtonDelegate);
	}

    void WorldButtonDelegate(ref POINTER_INFO ptr)
    {
        // The first accepted release moves the state away from WorldSelection, so further releases
        // cannot raise the event again.
        if(ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE && MainMenuGuiManager.Instance.menuState == MainMenuGuiManager.MenuState.WorldSelection)
        {
            MainMenuGuiManager.Instance.menuState = MainMenuGuiManager.MenuState.LevelSelection;

            if(OnPressWorld_1_Button != null)
                OnPressWorld_1_Button();

            UIManager.instance.blockInput = false;
            MainMenuSFX.Instance.PlaySFX();
        }
    }
}
