/*
 * Moves a panel far off-screen at start and brings it in on pause, or with "Bring In Back" when
 * the objective panel is called. Unpausing dismisses it, and each finished "Dismiss Back"
 * transition returns it to the off-screen point.
 */
using UnityEngine;

public class TranparentPanel : MonoBehaviour 
{
	private UIPanel _panel;
	
	//The current off-screen position
	private Vector3 _safePoint = new Vector3(0, 1000, 0);
	
	
	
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
	
	
	private void OnEnable()
	{
		GuiManager.OnPauseTheGame += Pause;
		GameManager.OnCallObjectivePanel += CallPanel;
	}	
	
	
	private void OnDisable()
	{
		GuiManager.OnPauseTheGame -= Pause;
		GameManager.OnCallObjectivePanel -= CallPanel;
	}	
	
	
	private void TransitionComplete(EZTransition _trans)
	{
		_panel.transform.position = _safePoint;	
	}	
	
	
	private void Pause(bool pause)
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
	
	
	private void CallPanel()
	{
		_panel.StartTransition("Bring In Back");
	}	
}
