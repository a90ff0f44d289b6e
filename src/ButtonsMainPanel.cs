/*
 * Moves a UI panel off-screen at start, then hides it when the game pauses or the level ends, and
 * brings it back when the game unpauses.
 */
using UnityEngine;

public class ButtonsMainPanel : MonoBehaviour 
{
	private UIPanel _buttonsMainPanel;
	
	//The current off-screen position
	private Vector3 _safePoint = new Vector3(0, 200, 0);
	
	
	
	private void Awake()
	{
		_buttonsMainPanel = GetComponent<UIPanel>();
	}
	
	
	private void Start()
	{
		_buttonsMainPanel.transform.position = _safePoint;
	}
	
	
	private void OnEnable()
	{
		GuiManager.OnPauseTheGame += Pause;
		EndOfLevelTrigger.OnEndOfLevel += EndOfLevel;
	}	
	
	
	private void OnDisable()
	{
		GuiManager.OnPauseTheGame -= Pause;
		EndOfLevelTrigger.OnEndOfLevel -= EndOfLevel;
	}	
	
	
	private void Pause(bool pause)
	{
		if(pause)
		{
			_buttonsMainPanel.StartTransition("Dismiss Back");
		}
		else
		{
			_buttonsMainPanel.StartTransition("Bring In Forward");
		}

		// Runs after either transition has started, so the UI manager's input block is always
		// cleared after a pause change.
		UIManager.instance.blockInput = false;		
	}	
	
	private void EndOfLevel()
	{
		_buttonsMainPanel.StartTransition("Dismiss Back");
	}	
}
