/*
 * Brings a panel on screen when the game manager calls the new-item panel. After its "Dismiss
 * Back" transition ends, the delegate registered in Awake returns it to the off-screen point also
 * set in Start. No code here starts that dismissal.
 */
using UnityEngine;

public class NewItemUnlockPanel : MonoBehaviour 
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
		GameManager.OnCallNewItemPanel += CallPanel;
	}	
	
	
	private void OnDisable()
	{
		GameManager.OnCallNewItemPanel -= CallPanel;
	}	
	
	
	private void TransitionComplete(EZTransition _trans)
	{
		_panel.transform.position = _safePoint;	
	}	
	
	
	private void CallPanel()
	{
		_panel.StartTransition("Bring In Forward");
		UIManager.instance.blockInput = false;				
	}
}
