/*
 * Base class for the pause-menu button panels; each subclass subscribes Pause and EndOfLevel to
 * its own events. Pausing or ending a level brings the panel in, and unpausing dismisses it. Each
 * finished "Dismiss Back" transition returns the panel to the off-screen point also used in Start.
 */
using UnityEngine;

public class PauseMenuBottomButtons : MonoBehaviour 
{
	private UIPanel _panel;
	
	//The current off-screen position
	private Vector3 _safePoint = new Vector3(0, 180, 0);
	
	
	
	private void Awake()
	{
		_panel = GetComponent<UIPanel>();
		
		EZTransition _trans = _panel.GetTransition(UIPanelManager.SHOW_MODE.DismissBack);
        _trans.AddTransitionEndDelegate(this.TransitionComplete);
	}
	
	
	private void Start()
	{
		_panel.transform.position = _safePoint;
	}
	

	public void Pause(bool pause)
	{
		if(pause)
		{
			_panel.StartTransition("Bring In Forward");
		}
		else
		{
			_panel.StartTransition("Dismiss Back");
		}

		UIManager.instance.blockInput = false;		
	}	
	
	public void EndOfLevel()
	{
		_panel.StartTransition("Bring In Forward");
		UIManager.instance.blockInput = false;		
	}	
	
	
	private void TransitionComplete(EZTransition _trans)
	{
		_panel.transform.position = _safePoint;	
	}	

}
