/*
 * Slides the purchase panel in with "Bring In Forward" when the remove-ads button is pressed, and
 * out with "Dismiss Back" on returning to the default menu. After the DismissBack transition ends,
 * the panel snaps to (0, 170, 0); Start sets only its y to 170 and keeps x and z.
 */
using UnityEngine;

public class PurchasePanel : MonoBehaviour
{
		private UIPanel _purchasePanel;
		private Vector3 _safePosition = new Vector3 (0, 170, 0);
	
		// Use this for initialization
		private void Awake ()
		{
				_purchasePanel = GetComponent<UIPanel> ();
				EZTransition trans = _purchasePanel.GetTransition(UIPanelManager.SHOW_MODE.DismissBack);
				trans.AddTransitionEndDelegate (TransitionComplete);
		}
	
		private void OnEnable ()
		{
				MainMenuGuiManager.OnBackToDefault += FadeOutPanel;
				RemoveAdButtonControl.OnPressRemoveAdButton += FadeInPanel;
		}

		private void OnDisable ()
		{
				MainMenuGuiManager.OnBackToDefault -= FadeOutPanel;
				RemoveAdButtonControl.OnPressRemoveAdButton -= FadeInPanel;
		}
	
		// Use this for initialization
		private void Start ()
		{
				Vector3 pos = transform.position;
		
				transform.position = new Vector3 (pos.x, _safePosition.y, pos.z);
		}

		private void TransitionComplete (EZTransition _trans)
		{
				_purchasePanel.transform.position = _safePosition;
		}
	
		private void FadeInPanel ()
		{
				_purchasePanel.StartTransition ("Bring In Forward");
		}
	
		private void FadeOutPanel ()
		{
				_purchasePanel.StartTransition ("Dismiss Back");
		}
}
