/*
 * Replays this panel's Bring In Forward transition on every blue stone collection, then clears
 * UIManager's blockInput flag.
 */
using UnityEngine;

public class BlueStonePanelShake : MonoBehaviour 
{
	private UIPanel 	_panel;

	private void Awake()
	{
		_panel 		= GetComponent<UIPanel>();
	}

	private void OnEnable ()
	{
		BlueStoneCollect.OnCollectedBlueStone 	+= PlayFX;
	}

	private void OnDisable()
	{
		BlueStoneCollect.OnCollectedBlueStone 	-= PlayFX;
	}

	private void PlayFX(bool tripleCollect)
	{
			_panel.StartTransition("Bring In Forward");			
			UIManager.instance.blockInput	= false;
	}
}
