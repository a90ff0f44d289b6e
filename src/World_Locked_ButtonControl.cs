/*
 * On any release, whatever the menu state, raises OnPressLockedWorld and plays the error sound; it
 * neither changes the menu state nor unblocks input.
 */
using UnityEngine;

public class World_Locked_ButtonControl : MonoBehaviour
{
    public static event System.Action OnPressLockedWorld; 

    void Start()
    {
		IUIObject mytarget = (IUIObject)GetComponent(typeof(IUIObject));
		mytarget.AddInputDelegate(LockedWorldButtonDelegate);
	}

    void LockedWorldButtonDelegate(ref POINTER_INFO ptr)
    {
        if(ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
        {
            if(OnPressLockedWorld != null)
                OnPressLockedWorld();

            MainMenuSFX.Instance.PlayErrorSfx();
        }
    }
}
