/*
 * Raises a static skip event the first time the intro skip button is pressed. It hides the button
 * from touch while a joystick is connected. Awake caches the collider before OnEnable subscribes
 * to the joystick event, and Start hooks the EZ GUI input delegate.
 */
using System;
using UnityEngine;

public class SkipButtonControl : MonoBehaviour
{
    public static event Action OnPressSkipButton;
    private BoxCollider _boxCollder;
    private bool _hasSkipped;

    private void Awake()
    {
        _boxCollder = gameObject.GetComponent<BoxCollider>();
    }

    private void OnEnable()
    {
        IntroManager.OnConnectedJoystick += JoystickConnected;
    }

    private void OnDisable()
    {
        IntroManager.OnConnectedJoystick -= JoystickConnected;
    }

    private void Start()
    {
        IUIObject iuiObject = GetComponent(typeof(IUIObject)) as IUIObject;
        iuiObject.AddInputDelegate(SkipButtonDelegate);
    }

    private void SkipButtonDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.PRESS) return;
        // Latches after the first press, so later presses never raise the skip event again for
        // this component's lifetime.
        if (_hasSkipped) return;
        _hasSkipped = true;
        if (OnPressSkipButton != null) OnPressSkipButton();
    }

    private void JoystickConnected(bool connected)
    {
        // With the collider off, touches can no longer hit the button while a joystick is in use.
        _boxCollder.enabled = !connected;
    }
}
