/*
 * Rewires gamepad navigation once ad-free mode is purchased, so that moving right from this
 * button's UIGamepadCompass leads to achievementButton from then on.
 */
using UnityEngine;

public class OptionsButtonCompass : MonoBehaviour
{
		public GameObject achievementButton;
		private UIGamepadCompass _uiGamePadCompass;

		// Use this for initialization
		private void Awake ()
		{
				_uiGamePadCompass = GetComponent<UIGamepadCompass> ();
		}

		private void OnEnable ()
		{
				IAPManager.OnPurchaseAdFreeMode += ChangeCompass;
		}

		private void OnDisable ()
		{
				IAPManager.OnPurchaseAdFreeMode -= ChangeCompass;
		}

		private void ChangeCompass ()
		{
				_uiGamePadCompass.nextRight = achievementButton;
		}
}
