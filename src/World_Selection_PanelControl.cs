/*
 * Animates the world-selection panel in the main menu. Pressing Play, or returning to world
 * selection, waits _delayTime seconds and then runs a transition only if the menu manager is still
 * in the WorldSelection state. Leaving that state during the wait therefore means no transition
 * runs. Going back to the default menu, or pressing any of the four world buttons, plays "Bring In
 * Back", whose end delegate snaps the panel to _safePosition.
 */
using UnityEngine;
using System.Collections;

public class World_Selection_PanelControl : MonoBehaviour 
{
	
	public float _delayTime;
	
	private UIPanel _panel;
	
	private Vector3 _safePosition = new Vector3(0, 170, 0);
	
	private void Awake()
	{
		_panel = GetComponent<UIPanel>();
		
		EZTransition _trans = _panel.GetTransition(UIPanelManager.SHOW_MODE.BringInBack);
        _trans.AddTransitionEndDelegate(this.TransitionComplete);
	}
	
	private void OnEnable()
	{
		MainMenuGuiManager.OnBackToDefault += FadeOutPanel;		
		MainMenuGuiManager.OnBackToWorldSelection += FadeInPanel2;			
		PlayButtonControl.OnPressPlayButton += FadeInPanel;
		
		World_1_ButtonControl.OnPressWorld_1_Button += FadeOutPanel;
		World_2_ButtonControl.OnPressWorld_2_Button += FadeOutPanel;
		World_3_ButtonControl.OnPressWorld_3_Button += FadeOutPanel;
		World_4_ButtonControl.OnPressWorld_4_Button += FadeOutPanel;
	}
	
	private void OnDisable()
	{
		MainMenuGuiManager.OnBackToDefault -= FadeOutPanel;		
		MainMenuGuiManager.OnBackToWorldSelection -= FadeInPanel2;				
		PlayButtonControl.OnPressPlayButton -= FadeInPanel;
		
		World_1_ButtonControl.OnPressWorld_1_Button -= FadeOutPanel;		
		World_2_ButtonControl.OnPressWorld_2_Button -= FadeOutPanel;		
		World_3_ButtonControl.OnPressWorld_3_Button -= FadeOutPanel;		
		World_4_ButtonControl.OnPressWorld_4_Button -= FadeOutPanel;
	}	
	
	private void Start()
	{
		Vector3 _currentPoint = this.transform.position;
		
		// Only the y coordinate is moved to the off-screen height at start; x and z stay where the
		// panel was placed.
		this.transform.position = new Vector3(_currentPoint.x, _safePosition.y, _currentPoint.z);
	}

	
	private void FadeInPanel()
	{
		// Stopping first means repeated presses restart the delay instead of running two waits
		// side by side.
		StopCoroutine("FadeInCoroutine");
		StartCoroutine("FadeInCoroutine");
	}
	
	private void FadeInPanel2()
	{
		StopCoroutine("FadeInCoroutine2");
		StartCoroutine("FadeInCoroutine2");
	}
	
	private void FadeOutPanel()
	{
		_panel.StartTransition("Bring In Back");
	}
	
	
	
	private void TransitionComplete(EZTransition _trans)
	{
		_panel.transform.position = _safePosition;	
	}	

	
	private IEnumerator FadeInCoroutine()
	{
		yield return new WaitForSeconds(_delayTime);

		  if(UnitySingleton<MainMenuGuiManager>.Instance.menuState == MainMenuGuiManager.MenuState.WorldSelection)
		  {	
		   _panel.StartTransition("Bring In Forward");
		  }
	}
	
	private IEnumerator FadeInCoroutine2()
	{
		yield return new WaitForSeconds(_delayTime);

		 if(UnitySingleton<MainMenuGuiManager>.Instance.menuState == MainMenuGuiManager.MenuState.WorldSelection)
		  {		
		   // Returning to world selection plays "Dismiss Back" here, while the Play path plays
		   // "Bring In Forward".
		   _panel.StartTransition("Dismiss Back");
		  }
	}
	
	
}
