/*
 * Reroutes gamepad navigation from this button once the ad-free purchase event fires.
 */
using UnityEngine;

public class AchievementButtonCompass : MonoBehaviour {

    public GameObject optionsButton;
    private UIGamepadCompass _uiGamePadCompass;

    private void Awake()
    {
        _uiGamePadCompass = GetComponent<UIGamepadCompass>();
    }

    private void OnEnable()
    {
        IAPManager.OnPurchaseAdFreeMode += ChangeCompass;
    }

    private void OnDisable()
    {
        IAPManager.OnPurchaseAdFreeMode -= ChangeCompass;
    }

    private void ChangeCompass()
    {
        // After this, moving right from this button goes to optionsButton, and the change is kept
        // for the rest of this object's life.
        _uiGamePadCompass.nextRight = optionsButton;
    }
}
