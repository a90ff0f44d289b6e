/*
 * Brings a panel in when a medallion is collected and hides it after 1.2 seconds with no further
 * collection; each new collection restarts that wait. _panelIsActive lets only one wait coroutine
 * start at a time, and _timer is shared between the collection handler and that coroutine.
 * _levelIsEnding is set when player control is disabled; it ends the wait early and switches the
 * exit to "Dismiss Forward". Pausing hides the panel, and unpausing brings it back only while it
 * is active.
 */
using UnityEngine;
using System.Collections;

public class MedallionPanel : MonoBehaviour 
{
	private UIPanel _panel;
	
	private bool _panelIsActive;
	private float _timer;
	private bool _levelIsEnding;
		
	private Vector3 _safePoint = new Vector3(-3.7f, 200, 0);
	
	
	private void Awake()
	{
		_panel = GetComponent<UIPanel>();
		
		EZTransition _trans = _panel.GetTransition(UIPanelManager.SHOW_MODE.DismissBack);
        _trans.AddTransitionEndDelegate(this.TransitionComplete);
	}
	
	
	private void OnEnable()
	{
		GuiManager.OnPauseTheGame += Pause;
		
		MutePlayerControl.OnDisableControl += DismissPanel;
		
		MedallionCollect.OnCollectedMedallion += CollectMedallion;
	}	
	
	
	private void OnDisable()
	{
		GuiManager.OnPauseTheGame -= Pause;
		
		MutePlayerControl.OnDisableControl -= DismissPanel;
		
		MedallionCollect.OnCollectedMedallion -= CollectMedallion;		
	}
	
	private void Start()
	{
		_panel.transform.position = _safePoint;
	}
	
	private void TransitionComplete(EZTransition _trans)
	{
		_panel.transform.position = _safePoint;
		
		// When the panel is not active, zero the timer and stop the wait coroutine, so a later
		// collection starts a fresh 1.2s wait.
		if(!_panelIsActive)
		{
			_timer = 0f;
			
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
		
		UIManager.instance.blockInput = false;				
	}
	
	
	
	private void DismissPanel()
	{
		_levelIsEnding = true;
		_panel.StartTransition("Dismiss Forward");
		UIManager.instance.blockInput = false;		
	}
	
	
	private void CollectMedallion()
	{
		if(!_panelIsActive)
		{
			_panelIsActive = true;
			
			_panel.StartTransition("Bring In Forward");
			UIManager.instance.blockInput = false;		
			
			StartCoroutine("DismissPanelCoroutine");			
		}
		// Reset on every collection. A second medallion at 1.0s therefore gives the panel another
		// full 1.2s before it is dismissed.
		_timer = 0f;
	}
	
	
	
	
	
	private IEnumerator DismissPanelCoroutine()
	{
		while(_timer < 1.2f && !_levelIsEnding)
		{
			_timer += Time.deltaTime;
			yield return null;
		}
		
		if(_panelIsActive && !_levelIsEnding)
		{
			_panel.StartTransition("Dismiss Back");
			UIManager.instance.blockInput = false;		
				
			//Set the bool so the animation can reactivate
			_panelIsActive = false;
		}
		else if(_panelIsActive && _levelIsEnding)
		{
			_panel.StartTransition("Dismiss Forward");
		}
	}
}
