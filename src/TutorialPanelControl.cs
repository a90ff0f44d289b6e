/*
 * Dismisses the tutorial panel when the run starts, or on its own four seconds after the screen
 * wipe ends if the run has not yet started. Before the level starts, and while the panel is still
 * showing, pausing hides it and unpausing brings it back. When the dismiss transition ends outside
 * a pause, the panel is moved to a fixed position. StartToRun and PauseGame both unblock UI input.
 */
using UnityEngine;
using System.Collections;

public class TutorialPanelControl : MonoBehaviour
{
    private UIPanel _panel;
    private bool _levelStarted;
    private bool _panelIsDisable;
    private float _maxDuration = 4f;
    private Vector3 _safePosition = new Vector3(0, 280, 0);

    void Awake()
    {
        _panel = GetComponent<UIPanel>();
        EZTransition _trans =
            _panel.GetTransition(UIPanelManager.SHOW_MODE.DismissBack);
        // The end delegate hangs on the DismissBack transition, which both StartToRun and a pause
        // start.
        _trans.AddTransitionEndDelegate(TransitionComplete);
        _levelStarted = false;
    }

    void OnEnable()
    {
        GameManager.OnStartToRun += StartToRun;
        ScreenWipe.OnFinishWipeAnimation += WipeFinished;
        GuiManager.OnPauseTheGame += PauseGame;
    }

    void OnDisable()
    {
        GameManager.OnStartToRun -= StartToRun;
        ScreenWipe.OnFinishWipeAnimation -= WipeFinished;
        GuiManager.OnPauseTheGame -= PauseGame;
    }

    private void StartToRun()
    {
        _levelStarted = true;
        // Once set, later pause and unpause calls leave the panel alone.
        _panelIsDisable = true;
        _panel.StartTransition("Dismiss Back");
        UIManager.instance.blockInput = false;
    }

    private void WipeFinished()
    {
        StartCoroutine("Timer");
    }

    IEnumerator Timer()
    {
        float _timer = 0;

        // Time.deltaTime is scaled, so while the time scale is 0 the wait does not advance.
        while (_timer < _maxDuration)
        {
            _timer += Time.deltaTime;
            yield return null;
        }

        // Skips a second dismissal if the run started during the wait.
        if (!_levelStarted)
        {
            StartToRun();
        }
    }

    private void TransitionComplete(EZTransition _trans)
    {
        // If the dismiss ends during a pause, the panel stays where the transition left it.
        if (!UnitySingleton<GameManager>.Instance.gameHasPaused)
        {
            _panel.transform.position = _safePosition;
        }
    }

    private void PauseGame(bool pause)
    {
        if (pause && !UnitySingleton<GameManager>.Instance.levelHasStarted && !_panelIsDisable)
        {
            _panel.StartTransition("Dismiss Back");
        }
        else if (!pause && !UnitySingleton<GameManager>.Instance.levelHasStarted && !_panelIsDisable)
        {
            _panel.StartTransition("Bring In Back");
        }

        // Runs on every pause change, even when both panel branches are skipped.
        UIManager.instance.blockInput = false;
    }
}
