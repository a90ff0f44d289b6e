/*
 * Plays the "Dismiss Back" transition on this object's UI panel whenever the end-of-level event
 * fires while the component is enabled.
 */
using UnityEngine;

public class GuiMainFadeOutPanel : MonoBehaviour 
{
	private UIPanel fadeOutPanel;
	
	
	private void Awake()
	{
		fadeOutPanel = GetComponent<UIPanel>();	
	}
	
	private void OnEnable()
	{
		EndOfLevelTrigger.OnEndOfLevel += EndOfLevel;
	}	
	
	
	private void OnDisable()
	{
		EndOfLevelTrigger.OnEndOfLevel -= EndOfLevel;
	}	
	
	
	private void EndOfLevel()
	{
		fadeOutPanel.StartTransition("Dismiss Back");
	}	
}
