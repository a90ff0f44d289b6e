using UnityEngine;

/// <summary>
/// Maps touch jump-button input to PlayerInput's jump flags, or starts the level on the first press
/// before it has begun.
/// </summary>
public class JumpButtonControl : MonoBehaviour
{
	
	private void Start() {
		IUIObject iuiObject = GetComponent(typeof(IUIObject)) as IUIObject;
		iuiObject.AddInputDelegate(JumpButtonDelegate);
	}
	
	private void JumpButtonDelegate( ref POINTER_INFO ptr ) {
		if ( ( ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS ) ) {
		    // A press before the level starts only starts it and sets no jump flags, so it does
		    // not also make the player jump.
		    if (UnitySingleton<GameManager>.Instance.levelHasStarted)
		    {
		        PlayerInput.jumpButtonDown = true;
		        PlayerInput.jumpButtonHold = true;
		    }
		    else
		    {
                UnitySingleton<GameManager>.Instance.LevelStarted();
		    }
		}
		else
		{
            // For any non-press event with the pointer still active, down is cleared but hold
            // stays set, so down is true only from the press until the next event.
            if (ptr.active)
            {
                PlayerInput.jumpButtonDown = false;
                PlayerInput.jumpButtonHold = true;
            }
            else if ((ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE) || (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF) || !ptr.active)
            {
                PlayerInput.jumpButtonDown = false;
                PlayerInput.jumpButtonHold = false;
            }
		}
	}
}
