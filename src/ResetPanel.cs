/*
 * Shows the reset-confirmation panel when the reset button is pressed, and dismisses it on No or
 * when the menu goes back to options. Each finished dismiss moves the panel to (0, 170, 0).
 */
using UnityEngine;

public class ResetPanel : MonoBehaviour
{
    private UIPanel _resetPanel;

    Vector3 _safePosition = new Vector3(0, 170f, 0);


	void Awake()
    {
        _resetPanel = GetComponent<UIPanel>();

		EZTransition trans = _resetPanel.GetTransition(UIPanelManager.SHOW_MODE.DismissBack);
		trans.AddTransitionEndDelegate(TransitionComplete);
	}

	void OnEnable()
    {
		MainMenuGuiManager.OnBackToOptions += FadeOutPanel;
        ResetGameButtonControl.OnPressResetButton += FadeInPanel;
        NoButtonControl.OnPressNoButton += FadeOutPanel;
	}

	void OnDisable()
    {
		MainMenuGuiManager.OnBackToOptions -= FadeOutPanel;
		ResetGameButtonControl.OnPressResetButton -= FadeInPanel;
		NoButtonControl.OnPressNoButton -= FadeOutPanel;
	}

	/// <summary>
	/// Sets only y to 170 and keeps x and z, whereas TransitionComplete overwrites all three
	/// coordinates.
	/// </summary>
	void Start()
    {
		Vector3 pos = transform.position;
		transform.position = new Vector3(pos.x, _safePosition.y, pos.z);
	}

    void TransitionComplete(EZTransition _trans)
    {
        _resetPanel.transform.position = _safePosition;
    }

	void FadeInPanel()
    {
		_resetPanel.StartTransition("Bring In Forward");
	}

	void FadeOutPanel()
    {
		_resetPanel.StartTransition("Dismiss Back");
	}
}
