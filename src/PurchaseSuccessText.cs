/*
 * Drives a label that starts hidden and appears only when a purchase succeeds. A failed purchase,
 * or pressing the remove-ads button again for a new attempt, hides it. Only the MeshRenderer is
 * toggled, so the component keeps listening while enabled.
 */
using UnityEngine;

public class PurchaseSuccessText : MonoBehaviour
{
		private MeshRenderer _mr;
	
		// Use this for initialization
		private void Awake ()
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
				_mr.enabled = false;
		}

		private void PurchaseSucceededEvent (GooglePurchase purchase)
		{
				_mr.enabled = true;
		}
	
		private void PurchaseFailedEvent (string error)
		{
				_mr.enabled = false;
		}
}
