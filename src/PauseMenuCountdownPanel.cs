/*
 * Shows the countdown panel when the game is unpaused. It dismisses the panel when
 * PauseMenuCountdownText raises OnFinishCoutdown, which happens when the countdown completes or a
 * new pause cuts it short. After each "Dismiss Back" ends, the panel returns to its off-screen
 * point.
 */
using UnityEngine;

public class PauseMenuCountdownPanel : MonoBehaviour 
{
	private UIPanel _panel;
	
	//The current off-screen position
	private Vector3 _safePoint = new Vector3(0, 230, 0);
	
	
	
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
		PauseMenuCountdownText.OnFinishCoutdown += DismissPanel;
	}	
	
	
	private void OnDisable()
	{
		GuiManager.OnPauseTheGame -= Pause;
		PauseMenuCountdownText.OnFinishCoutdown -= DismissPanel;
	}	
	
	
	private void TransitionComplete(EZTransition _trans)
	{
		_panel.transform.position = _safePoint;	
	}	
	
	
	private void Pause(bool pause)
	{
		// Pausing starts no transition here; the countdown text's finish event dismisses the panel
		// instead.
		if(!pause)
		{
			_panel.StartTransition("Bring In Forward");
		}
		UIManager.instance.blockInput = false;		
	}
	
	
	private void DismissPanel()
	{
		_panel.StartTransition("Dismiss Back");
		UIManager.instance.blockInput = false;		
	}
}
