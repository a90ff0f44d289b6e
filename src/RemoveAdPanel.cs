/*
 * Drives the remove-ad panel's show and hide transitions from main menu events. Pressing play,
 * options, gallery or remove-ad, or quitting, dismisses it; returning to Default or declining to
 * quit brings it back. When the dismiss transition ends, the panel is snapped to a fixed position,
 * and Start plays the bring-in transition so the panel appears when the menu loads.
 */
using UnityEngine;

public class RemoveAdPanel : MonoBehaviour
{
    private UIPanel _removeAdPanel;

    /// <summary>
    /// Position applied each time the dismiss transition finishes.
    /// </summary>
    Vector3 _safePosition = new Vector3(0, 170f, 0);


    /// <summary>
    /// Awake runs before OnEnable, so _removeAdPanel is assigned before any subscribed handler can
    /// use it.
    /// </summary>
    void Awake()
    {
		_removeAdPanel = GetComponent<UIPanel>();

		// Only the DismissBack transition gets the end callback, so after a bring-in the position
		// is left to the transition itself.
		EZTransition trans = _removeAdPanel.GetTransition(UIPanelManager.SHOW_MODE.DismissBack);
		trans.AddTransitionEndDelegate(TransitionComplete);
	}

	void OnEnable()
    {
        PlayButtonControl.OnPressPlayButton += FadeOutPanel;
        MainMenuGuiManager.OnBackToDefault += FadeInPanel;
        OptionsButtonControl.OnPressOptionsButton += FadeOutPanel;
        GalleryButtonControl.OnPressGalleryButton += FadeOutPanel;
        MainMenuGuiManager.OnQuitTheGame += FadeOutPanel;
        RemoveAdButtonControl.OnPressRemoveAdButton += FadeOutPanel;
        QuitNoButtonControl.OnPressQuitNoButton += FadeInPanel;
    }

	void OnDisable()
    {
        PlayButtonControl.OnPressPlayButton -= FadeOutPanel;
        MainMenuGuiManager.OnBackToDefault -= FadeInPanel;
        OptionsButtonControl.OnPressOptionsButton -= FadeOutPanel;
        GalleryButtonControl.OnPressGalleryButton -= FadeOutPanel;
        MainMenuGuiManager.OnQuitTheGame -= FadeOutPanel;
        RemoveAdButtonControl.OnPressRemoveAdButton -= FadeOutPanel;
        QuitNoButtonControl.OnPressQuitNoButton -= FadeInPanel;
    }

	void Start()
    {
        _removeAdPanel.StartTransition("Bring In Forward");
	}

    void TransitionComplete(EZTransition _trans)
    {
        _removeAdPanel.transform.position = _safePosition;
    }

    void FadeInPanel()
    {
        _removeAdPanel.StartTransition("Bring In Forward");
    }

    void FadeOutPanel()
    {
        _removeAdPanel.StartTransition("Dismiss Back");
    }

}
