/*
 * On release while the menu is in Default, switches it to Purchasing, raises
 * OnPressRemoveAdButton, which RemoveAdPanel uses to dismiss itself, unblocks input and plays the
 * menu sound.
 */
using UnityEngine;

public class RemoveAdButtonControl : MonoBehaviour
{
    public static event System.Action OnPressRemoveAdButton;

    void Start()
    {
        IUIObject mytarget = (IUIObject)GetComponent(typeof(IUIObject));
        mytarget.AddInputDelegate(PlayButtonDelegate);
    }

    /// <summary>
    /// This is the remove-ad button's release callback; it acts only in the Default state.
    /// </summary>
    void PlayButtonDelegate(ref POINTER_INFO ptr)
    {
        if(ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE && MainMenuGuiManager.Instance.menuState == MainMenuGuiManager.MenuState.Default)
        {
            MainMenuGuiManager.Instance.menuState = MainMenuGuiManager.MenuState.Purchasing;

            if(OnPressRemoveAdButton != null)
                OnPressRemoveAdButton();

            UIManager.instance.blockInput = false;

            MainMenuSFX.Instance.PlaySFX();
        }
    }
}
