using UnityEngine;

public class PauseMenuCountdownPanel : MonoBehaviour 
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
		PauseMenuCountdownText.OnFinishCoutdown += DismissPanel;
	}	
	
	
	private void OnDisable()
	{
		GuiManager.OnPauseTheGame -= Pause;
		PauseMenuCountdownText.OnFinishCoutdown -= DismissPanel;
	}	
	
	
	private void TransitionComplete(EZTransition _trans)
	{
		_levelNamePanel.transform.position = _safePoint;	
	}	
	
	
	private void Pause(bool pause)
	{
		if(!pause)
		{
			_levelNamePanel.StartTransition("Bring In Forward");
		}
		UIManager.instance.blockInput = false;		
	}
	
	
	private void DismissPanel()
	{
		_levelNamePanel.StartTransition("Dismiss Back");
		UIManager.instance.blockInput = false;		
	}
}
