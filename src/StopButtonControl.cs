/*
 * Turns pointer events on this UI control into the static stop-button down, hold and release flags
 * in PlayerInput.
 */
using UnityEngine;

public class StopButtonControl : MonoBehaviour
{
    void Start()
    {
        // Needs a component implementing IUIObject on the same object.
        IUIObject _object = (IUIObject)GetComponent(typeof(IUIObject));
        _object.AddInputDelegate(StopButtonDelegate);
    }

    /// <summary>
    /// The branch order matters. A press sets down and hold. A later active event clears down but
    /// keeps hold, so down lasts for a single event. Any other event sets release.
    /// </summary>
    void StopButtonDelegate(ref POINTER_INFO ptr)
    {
        // accept the input events we are interested in
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            PlayerInput.stopButtonDown = true;
            PlayerInput.stopButtonHold = true;
            PlayerInput.stopButtonRelease = false;
        }
        else if (ptr.active)
        {
            PlayerInput.stopButtonDown = false;
            PlayerInput.stopButtonHold = true;
            PlayerInput.stopButtonRelease = false;
        }
        else if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF || !ptr.active)
        {
            // Reached for every event that is neither a press nor active.
            PlayerInput.stopButtonDown = false;
            PlayerInput.stopButtonHold = false;
            PlayerInput.stopButtonRelease = true;
        }
    }      
}
