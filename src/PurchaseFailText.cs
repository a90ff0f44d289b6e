/*
 * Shows the purchase failure label only after a failed purchase, and hides it when the remove-ads
 * button is pressed or a purchase succeeds. The label's base text is cached so that each failure
 * replaces the appended error message rather than stacking it.
 */
using UnityEngine;
using System.Collections;

public class PurchaseFailText : MonoBehaviour
{
		private MeshRenderer _mr;
		private SpriteText _text;
		private string _textContent = string.Empty;
		/// <summary>
		/// True until the first failure; the base text is captured from the label only at that
		/// point.
		/// </summary>
		private bool _firstTime = true;
	
		// Use this for initialization
		private void Awake ()
		{
				_mr = gameObject.GetComponent<MeshRenderer> ();
				_text = gameObject.GetComponent<SpriteText> ();
				_mr.enabled = false;
		}

		private void OnEnable ()
		{
				RemoveAdButtonControl.OnPressRemoveAdButton += RemoveAdButtonPressed;
				GoogleIABManager.purchaseSucceededEvent += PurchaseSucceededEvent;
				GoogleIABManager.purchaseFailedEvent += PurchaseFailedEvent;
				LanguageControl.OnSwitchLanguage += SwitchLanguage;
		}

		private void OnDisable ()
		{
				RemoveAdButtonControl.OnPressRemoveAdButton -= RemoveAdButtonPressed;
				GoogleIABManager.purchaseSucceededEvent -= PurchaseSucceededEvent;
				GoogleIABManager.purchaseFailedEvent -= PurchaseFailedEvent;
				LanguageControl.OnSwitchLanguage -= SwitchLanguage;
		}
	
		private void RemoveAdButtonPressed ()
		{
				_mr.enabled = false;
		}

		private void SwitchLanguage (string language)
		{
				// Starts the coroutine by name. It re-reads the label one frame later, so the
				// cached base text is whatever the label holds after that frame's language-switch
				// handling.
				StartCoroutine ("SwitchText"); 
		}

		private void PurchaseSucceededEvent (GooglePurchase purchase)
		{
				_mr.enabled = false;
		}
	
		private void PurchaseFailedEvent (string error)
		{
				_mr.enabled = true;
		
				if (_firstTime) {
						_textContent = _text.Text;
				}
		
				// Rebuilt from the cached base each time: the base text, two line breaks, the
				// string form of Color.red, then the error.
				_text.Text = _textContent + "\n\n" + Color.red + error;
				_firstTime = false;
		}
		
		private IEnumerator SwitchText ()
		{
				yield return null;

				_textContent = _text.Text;
		}
}
