/*
 * Starts a panel off-screen, brings it forward when the game pauses or the objective panel is
 * called, and dismisses it on unpause. Its position is set only in Start; after that, only the
 * transitions move it.
 */
using UnityEngine;

public class ObjectiveMainPanel : MonoBehaviour 
{
	private UIPanel _objectivePanel;
	
	//The current off-screen position
	private Vector3 _safePoint = new Vector3(0, 230, 0);
	

	
	private void Awake()
	{
		_objectivePanel = GetComponent<UIPanel>();
	}
	
	
	private void Start()
	{
		_objectivePanel.transform.position = _safePoint;
	}
	
	
	private void OnEnable()
	{
		GuiManager.OnPauseTheGame += Pause;
		
		GameManager.OnCallObjectivePanel += CallObjectivePanel;
	}	
	
	
	private void OnDisable()
	{
		GuiManager.OnPauseTheGame -= Pause;
		
		GameManager.OnCallObjectivePanel -= CallObjectivePanel;
	}	
	
	
	private void Pause(bool pause)
	{
		if(pause)
		{
			_objectivePanel.StartTransition("Bring In Forward");
		}
		else
		{
			_objectivePanel.StartTransition("Dismiss Back");
		}

		UIManager.instance.blockInput = false;		
	}	
	
	
	private void CallObjectivePanel()
	{
		_objectivePanel.StartTransition("Bring In Forward");
	}	
}
