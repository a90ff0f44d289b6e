/*
 * Moves the timer panel out on pause or when player control is disabled, and back in on unpause.
 * Start places it at y 200, and it is parked at y 230 whenever the DismissBack transition ends.
 */
using UnityEngine;

public class CounterPanel : MonoBehaviour 
{
	private UIPanel 	_panel;

	private Vector3 	_safePoint = new Vector3(0.0f, 230.0f, 0.0f);

	private void Awake()
	{
		_panel 			= GetComponent<UIPanel>();

		EZTransition _transition	= _panel.GetTransition(UIPanelManager.SHOW_MODE.DismissBack);
		_transition.AddTransitionEndDelegate(TransitionComplete);
	}

	private void Start()
	{
		_panel.transform.position 	= new Vector3(0.0f, 200.0f, 0.0f);
	}

	private void OnEnable ()
	{
		GuiManager.OnPauseTheGame 				+= Pause;
		MutePlayerControl.OnDisableControl		+= DismissPanel;
	}

	private void OnDisable()
	{
		GuiManager.OnPauseTheGame 				-= Pause;
		MutePlayerControl.OnDisableControl		-= DismissPanel;
	}

	private void TransitionComplete(EZTransition _trans)
	{
		_panel.transform.position 	= _safePoint;
	}

	private void Pause(bool pause)
	{
		if(pause)
		{
			_panel.StartTransition("Dismiss Back");
		}
		else
		{
			_panel.StartTransition("Bring In Forward");
		}
		
		// blockInput is cleared after either transition, whichever way the pause flag goes.
		UIManager.instance.blockInput	= false;
	}

	private void DismissPanel()
	{
		_panel.StartTransition("Dismiss Back");	
	}
}
