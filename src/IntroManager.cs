/*
 * Leaves the intro for Level_1 when the skip button is pressed, the intro story ends, or the
 * joystick Y button or Escape is pressed. Each trigger first raises OnLoadFirstLevel so listeners
 * can fade audio and start a wipe, and the level loads one second later. A separate coroutine
 * polls joystick names every second and reports connection changes through OnConnectedJoystick.
 */
using UnityEngine;
using System;
using System.Collections;

public class IntroManager : MonoBehaviour
{

    bool _joystickConnected;
    bool _hasFiredEvent;
    /// <summary>
    /// These latches make Y and Escape each start the load only once.
    /// </summary>
    bool _yButtonPressed, _backButtonPressed;

    float _searchPeriod = 1f;

    public static event Action<bool> OnConnectedJoystick;
    public static event Action OnLoadFirstLevel;

    void Start()
    {
        StartCoroutine(CheckForControllers());
    }

    void OnEnable()
    {
        SkipButtonControl.OnPressSkipButton += LoadFirstLevel;
        IntroAnimationEvents.OnEndOfStory += LoadFirstLevel;
    }

    void OnDisable()
    {
        SkipButtonControl.OnPressSkipButton -= LoadFirstLevel;
        IntroAnimationEvents.OnEndOfStory -= LoadFirstLevel;
    }

    void Update()
    {
        if (JoyButtonDown("Y") && !_yButtonPressed)
        {
            _yButtonPressed = true;
            LoadFirstLevel();
        }

        if (Input.GetKeyDown(KeyCode.Escape) && !_backButtonPressed)
        {
            _backButtonPressed = true;
            LoadFirstLevel();
        }
    }

    void LoadFirstLevel()
    {
        // Raised before the delayed load, so listeners get the full one-second window.
        if (OnLoadFirstLevel != null) OnLoadFirstLevel();

        StartCoroutine("LoadLevel");
    }

    IEnumerator LoadLevel()
    {
        yield return new WaitForSeconds(1f);
        Application.LoadLevel("Level_1");
    }

    IEnumerator CheckForControllers()
    {
        while (true)
        {
            String[] controllers = Input.GetJoystickNames();
            // Reports true once, when joystick names first appear.
            if (!_joystickConnected && controllers.Length > 0)
            {
                _joystickConnected = true;
                if (OnConnectedJoystick != null) OnConnectedJoystick(true);
            }
            // if joystick was disconnected we need a coroutine to check it as Unity doesn't update their params after disconnection till you recconect joystick
            else if (_joystickConnected && controllers.Length == 0 || !_joystickConnected && controllers.Length == 0 && !_hasFiredEvent)
            {
                // && binds tighter than ||, so false is reported when a connected joystick
                // disappears, or once at startup when none was ever found; _hasFiredEvent limits
                // that startup report to one.
                _joystickConnected = false;
                _hasFiredEvent = true;
                if (OnConnectedJoystick != null) OnConnectedJoystick(false);
            }

            yield return new WaitForSeconds(_searchPeriod);
        }
    }

    bool JoyButtonDown(string buttonName)
    {
        bool _result = false;
        // Reads an Input Manager button named "Joy " plus the given name, e.g. "Joy Y", so such a
        // button must be defined in the Input settings.
        string _name = "Joy " + buttonName;

        if (Input.GetButtonDown(_name))
        {
            _result = true;
        }

        return _result;
    }


}
