/*
 * Slides the blue stone panel in on the first collection and out again 1.2 seconds after the last
 * one, because every further collection resets the shared timer. Pausing moves it out, and
 * unpausing brings it back in when it was showing. The control-disabled event sets _levelIsEnding,
 * which ends the dismiss coroutine early with a forward dismissal. When the DismissBack transition
 * ends, the panel is parked at _safePoint.
 */
using UnityEngine;
using System.Collections;

public class BlueStonePanel : MonoBehaviour 
{
	private UIPanel 	_panel;

	private bool 		_panelIsActive			= false;

	private float 		_timer					= 0.0f;
	
	private Vector3		_safePoint 				= new Vector3(-3.7f, 200.0f, 0.0f);

	private bool		_levelIsEnding			= false;

	private void Awake()
	{
		_panel 			= GetComponent<UIPanel>();

		EZTransition _transition	= _panel.GetTransition(UIPanelManager.SHOW_MODE.DismissBack);
		// Only the DismissBack transition carries this end delegate, which parks the panel and,
		// when inactive, resets the timer.
		_transition.AddTransitionEndDelegate(TransitionComplete);
	}

	private void OnEnable ()
	{
		GuiManager.OnPauseTheGame 				+= Pause;
		MutePlayerControl.OnDisableControl		+= DismissPanel;
		BlueStoneCollect.OnCollectedBlueStone 	+= CollectBlueStone;
	}

	private void OnDisable()
	{
		GuiManager.OnPauseTheGame 				-= Pause;
		MutePlayerControl.OnDisableControl		-= DismissPanel;
		BlueStoneCollect.OnCollectedBlueStone 	-= CollectBlueStone;
	}

	private void Start()
	{
		_panel.transform.position		= _safePoint;
	}

	private void TransitionComplete(EZTransition _trans)
	{
		_panel.transform.position		= _safePoint;

		if(!_panelIsActive)
		{
			_timer 						= 0.0f;

			StopCoroutine("DismissPanelCoroutine");
		}
	}

	private void Pause(bool pause)
	{
		if(pause)
		{
			_panel.StartTransition("Dismiss Forward");	
		}
		else if(_panelIsActive)
		{
			_panel.StartTransition("Bring In Back");	
		}
		
		UIManager.instance.blockInput	= false;
	}

	private void DismissPanel()
	{
		_levelIsEnding					= true;

		_panel.StartTransition("Dismiss Forward");	
		
		UIManager.instance.blockInput	= false;
	}

	private void CollectBlueStone(bool tripleCollect)
	{
		if(!_panelIsActive)
		{
			_panelIsActive			= true;

			_panel.StartTransition("Bring In Forward");
			UIManager.instance.blockInput	= false;

			StartCoroutine("DismissPanelCoroutine");
		}

		// The timer is reset on every collection, so a new stone extends a panel that is already
		// showing. For example, collecting at 0.0s and again at 1.0s keeps it up until 2.2s.
		_timer					= 0.0f;
	}

	private IEnumerator DismissPanelCoroutine()
	{
		while(_timer < 1.2f && !_levelIsEnding)
		{
			_timer	+= Time.deltaTime;

			yield return null;
		}

		// If the level ended while the panel was up, it leaves forward instead, and _panelIsActive
		// stays true.
		if(_panelIsActive && !_levelIsEnding)
		{
			_panel.StartTransition("Dismiss Back");

			UIManager.instance.blockInput	= false;
			_panelIsActive					= false;
		}
		else if(_panelIsActive && _levelIsEnding)
		{
			_panel.StartTransition("Dismiss Forward");
		}
	}
}
