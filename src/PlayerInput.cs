/*
 * Gathers player input from Unity input buttons and axes, from touch swipes, and from static flags
 * that other code sets directly, and exposes it through static query methods. Awake resets the
 * shared static state. While the component is enabled, a coroutine polls joystick names once per
 * _searchPeriod and raises OnConnectedJoystick when the connection state changes. Stop queries use
 * _stopTriggerPressed so that an analog trigger above 0.05 reports one press and one release.
 * RollButtonDown calls TouchInputs itself to turn a downward swipe into a roll.
 */
using System;

using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class PlayerInput : MonoBehaviour
{
	public static bool jumpButtonDown;
	public static bool jumpButtonHold;
	public static bool stopButtonDown;
	public static bool stopButtonHold;
	public static bool stopButtonRelease;
	public static bool canRollTouch;
	public static bool isRolling;
	public static bool disableControl;
	public static bool joystickConnected;
	public static bool canUseJoyButton;
	public static Vector2 touchStartPosition = Vector2.zero;
	public static bool hasFiredEvent;
	public static bool _canRollJoy;
	private static bool _stopTriggerPressed = false;
	
	private float _searchPeriod = 1;
	public static event Action<bool> OnConnectedJoystick;


	private void Awake()
	{
		// Static fields keep their values across scene loads, so Awake clears them; canRollTouch
		// starts true so the first stick roll can fire.
		jumpButtonDown = jumpButtonHold = stopButtonDown = stopButtonHold = stopButtonRelease = false;
		canRollTouch = true;
		isRolling = disableControl = joystickConnected = canUseJoyButton = false;
		touchStartPosition = Vector2.zero;
		hasFiredEvent = false;
		_canRollJoy = false;
	}

    private void OnEnable()
    {
		StartCoroutine(CheckForControllers());
		MutePlayerControl.OnDisableControl += DisableControl;
		GameManager.OnCallButtonsPanel += CallButtonPanel;
    }

    private void OnDisable()
    {
        MutePlayerControl.OnDisableControl -= DisableControl;
		GameManager.OnCallButtonsPanel -= CallButtonPanel;
		// Stopping coroutines ends the polling loop started in OnEnable, so re-enabling starts a
		// fresh one.
		StopAllCoroutines();
    }

	public static void TouchInputs()
	{
		var touch = new Touch();
		float minSwipeDist = 50f;
		if (Input.touchCount > 0)
		{
			touch = Input.GetTouch(0);
			switch (touch.phase)
			{
				case TouchPhase.Began:
					touchStartPosition = touch.position;
					break;
				case TouchPhase.Moved:
					// Screen y grows upward, so a start y minus current y of 50 or more is a
					// downward swipe of at least 50 pixels.
					if (touchStartPosition.y - touch.position.y >= minSwipeDist)
					{
						if (_canRollJoy)
						{
							// A swipe counts as a roll only when no jump or stop flag is set;
							// clearing _canRollJoy limits each touch to one roll until it ends or
							// is cancelled.
							if (!jumpButtonDown && !jumpButtonHold && !stopButtonDown && !stopButtonHold && !stopButtonRelease)
							{
								_canRollJoy = false;
								isRolling = true;
							}
						}
						else
						{
							isRolling = false;
						}
					}
					break;
				case TouchPhase.Ended:
				case TouchPhase.Canceled:
					_canRollJoy = true;
					isRolling = false;
					break;
			}
		}
	}
	

	private void DisableControl()
	{
		disableControl = true;
	}

	// Check for joysticks
	private IEnumerator CheckForControllers()
	{
		// The first check waits a frame, until the level's objects have enabled and listen to OnConnectedJoystick.
		yield return null;
		while (true)
		{
			string[] controllers = Input.GetJoystickNames();

			if (!joystickConnected && controllers.Length > 0)
			{
				joystickConnected = true;
				if (OnConnectedJoystick != null)
				{
					OnConnectedJoystick(true);
				}
				Screen.sleepTimeout = SleepTimeout.NeverSleep;
			}
			else if (joystickConnected && controllers.Length == 0 || 
				!joystickConnected && controllers.Length == 0 && !hasFiredEvent)
			{
				// The false event fires on a disconnect, and also once at start when no joystick
				// is found; hasFiredEvent then stops it from repeating every period.
				joystickConnected = false;
				hasFiredEvent = true;
				if (OnConnectedJoystick != null)
				{
					OnConnectedJoystick(false);
				}
				Screen.sleepTimeout = SleepTimeout.SystemSetting;
			}
			yield return new WaitForSeconds(_searchPeriod);
		}
	}

	private void CallButtonPanel()
	{
		canUseJoyButton = true;
	}

	public static bool JumpButtonDown()
	{
		var down = false;
		if (!disableControl)
		{
			if (Input.GetButtonDown("Jump") || jumpButtonDown)
			{
				down = true;
			}
		}
		return down;
	}

	public static bool JumpButtonHold()
	{
		var hold = false;
		if (!disableControl)
		{
			if (Input.GetButton("Jump") || jumpButtonHold)
			{
				hold = true;
			}
		}
		return hold;
	}

	public static bool StopButtonDown()
	{
		var down = false;
		if (!disableControl)
		{
			// The trigger counts as a new press only while _stopTriggerPressed is false, and it
			// stays set until StopButtonRelease sees the axis drop below 0.05.
			if (Input.GetButtonDown("Stop") || (!_stopTriggerPressed && Input.GetAxis("Stop") > 0.05f) || stopButtonDown)
			{
				down = true;
				if(Input.GetAxis("Stop") > 0.05f)
					_stopTriggerPressed = true;
			}
		}
		return down;
	}

	public static bool StopButtonHold()
	{
		var hold = false;
		if (!disableControl)
		{
			if (Input.GetButton("Stop") || Input.GetAxis("Stop") > 0.05f || stopButtonHold)
			{
				hold = true;
            	if(Input.GetAxis("Stop") > 0.05f)
					_stopTriggerPressed = true;
			}
		}
		return hold;
	}

	public static bool StopButtonRelease()
	{
		var release = false;
		if (!disableControl)
		{
			// The release flag set by other code counts only when the hold flag is off, and it is
			// cleared here so it reports once.
			if (Input.GetButtonUp("Stop") || (_stopTriggerPressed && Input.GetAxis("Stop") < 0.05f) || (!stopButtonHold && stopButtonRelease))
			{
				stopButtonRelease = false;
				release = true;
				_stopTriggerPressed = false;
			}
		}
		return release;
	}

	public static bool Reverse()
	{
		return false;
	}

	public static bool RollButtonDown()
	{
		var down = false;
		if (!disableControl)
		{
			TouchInputs();

			if (Input.GetAxis("Roll") < 0.05f)
			{
				canRollTouch = true;
			}

			// && binds tighter than ||, so the axis counts only when it is above 0.2 and
			// canRollTouch is set; canRollTouch rearms only after the axis falls below 0.05, so
			// holding the stick gives a single roll.
			if (isRolling || Input.GetAxis("Roll") > 0.2f && canRollTouch || Input.GetButtonDown("Roll"))
			{
				canRollTouch = false;
				isRolling = false;
				down = true;
			}
		}
		return down;
	}

	public static bool JoyButtonDown(string buttonName)
	{
		var down = false;
		
		// Unlike the other queries, this one ignores disableControl; for example, "A" reads the
		// button named "Joy A".
		string button = "Joy " + buttonName;
		if(Input.GetButtonDown(button))
		{
			down = true;
		}
		return down;
	}
	
	public static bool EscapeButtonDown()
	{
		var down = false;
		if (Input.GetButtonDown("Escape"))
		{
			down = true;
		}
		return down;
	}
}
