/*
 * Brings the credits panel in when the credits button is pressed and dismisses it on return to
 * options. After the dismiss transition ends, the panel is parked at a fixed position.
 */
using UnityEngine;

public class CreditsPanel : MonoBehaviour
{
	private UIPanel _creditsPanel;
	
	/// <summary>
	/// Parking position; Start applies only its height, while the end of the dismiss transition
	/// applies all three axes.
	/// </summary>
	private Vector3 _safePosition = new Vector3(0, 125, 0);

	private void Awake()
	{
		_creditsPanel = GetComponent<UIPanel>();
        // Dismiss Back is the transition FadeOutPanel plays, so parking happens only after the
        // panel leaves.
        EZTransition t = _creditsPanel.GetTransition(UIPanelManager.SHOW_MODE.DismissBack);
        t.AddTransitionEndDelegate(TransitionComplete);
	}
	
	private void OnEnable()
	{
		MainMenuGuiManager.OnBackToOptions += FadeOutPanel;
		CreditsButtonControl.OnPressCreditsButton += FadeInPanel;
	}
	
	private void OnDisable()
	{
        MainMenuGuiManager.OnBackToOptions -= FadeOutPanel;
		CreditsButtonControl.OnPressCreditsButton -= FadeInPanel;
	}
	
	private void Start()
	{
        Vector3 currentPosition = transform.position;
        // Keeps the scene's x and z values and takes only the parking height.
        transform.position = new Vector3(currentPosition.x, _safePosition.y, currentPosition.z);
	}
	
	private void TransitionComplete(EZTransition trans)
	{
		transform.position = _safePosition;
	}
	
	private void FadeInPanel()
	{
		_creditsPanel.StartTransition("Bring In Forward");
	}
	
	private void FadeOutPanel()
	{
		_creditsPanel.StartTransition("Dismiss Back");
	}
}
