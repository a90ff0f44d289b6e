/*
 * Toggles a label that is visible only while a purchase is pending. It is hidden in Awake, shown
 * when the remove-ads button is pressed, and hidden again when the purchase succeeds or fails.
 * Only the renderer is switched, so the component stays subscribed while enabled.
 */
using UnityEngine;

public class PurchaseStartText : MonoBehaviour
{
		private MeshRenderer _mr;

		// Use this for initialization
		void Awake ()
		{
				_mr = gameObject.GetComponent<MeshRenderer> ();
				_mr.enabled = false;
		}

		private void OnEnable ()
		{
				RemoveAdButtonControl.OnPressRemoveAdButton += RemoveAdButtonPressed;
				GoogleIABManager.purchaseSucceededEvent += PurchaseSucceededEvent;
				GoogleIABManager.purchaseFailedEvent += PurchaseFailedEvent;
		}
	
		private void OnDisable ()
		{
				RemoveAdButtonControl.OnPressRemoveAdButton -= RemoveAdButtonPressed;
				GoogleIABManager.purchaseSucceededEvent -= PurchaseSucceededEvent;
				GoogleIABManager.purchaseFailedEvent -= PurchaseFailedEvent;
		}

		private void RemoveAdButtonPressed ()
		{
				_mr.enabled = true;
		}
	
		private void PurchaseSucceededEvent (GooglePurchase purchase)
		{
				_mr.enabled = false;
		}
	
		private void PurchaseFailedEvent (string error)
		{
				_mr.enabled = false;
		}
}
