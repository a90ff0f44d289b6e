/*
 * Shows a UI panel while the game is paused or when the game manager calls the objective panel,
 * and hides it on unpause. Each finished "Dismiss Back" transition snaps the panel back to the
 * same off-screen point that Start uses.
 */
using UnityEngine;

public class LevelNamePanel : MonoBehaviour 
{
	private UIPanel _levelNamePanel;
	
	//The current off-screen position
	private Vector3 _safePoint = new Vector3(0, 230, 0);
	
	
	
	private void Awake()
	{
		_levelNamePanel = GetComponent<UIPanel>();
		
		EZTransition _trans = _levelNamePanel.GetTransition(UIPanelManager.SHOW_MODE.DismissBack);
        _trans.AddTransitionEndDelegate(this.TransitionComplete);
	}
	
	
	private void Start()
	{
		_levelNamePanel.transform.position = _safePoint;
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
		// Registered in Awake on the DismissBack transition, so every dismissal ends with the
		// panel parked at _safePoint.
		_levelNamePanel.transform.position = _safePoint;	
	}	
	
	
	private void Pause(bool pause)
	{
		if(pause)
		{
			_levelNamePanel.StartTransition("Bring In Forward");
		}
		else
		{
			_levelNamePanel.StartTransition("Dismiss Back");
		}
		UIManager.instance.blockInput = false;		
	}
	
	private void CallPanel()
	{
		_levelNamePanel.StartTransition("Bring In Forward");
	}
}
