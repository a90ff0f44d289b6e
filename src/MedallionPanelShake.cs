/*
 * Replays the panel's "Bring In Forward" transition on every medallion collection, then clears the
 * UI manager's input block.
 */
using UnityEngine;

public class MedallionPanelShake : MonoBehaviour 
{
	private UIPanel _panel;
	
	
	private void Awake()
	{
		_panel = GetComponent<UIPanel>();	
	}
	
	
	private void OnEnable()
	{
		MedallionCollect.OnCollectedMedallion += PlayFX;
	}	
	
	
	private void OnDisable()
	{
		MedallionCollect.OnCollectedMedallion -= PlayFX;		
	}	
	
	
	private void PlayFX()
	{
		_panel.StartTransition("Bring In Forward");
		UIManager.instance.blockInput = false;		
	}
}
