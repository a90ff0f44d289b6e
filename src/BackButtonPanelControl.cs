/*
 * Brings the back-button panel in when a first-level menu button is pressed and dismisses it on
 * return to Default. After its fade-out transition ends, it parks the panel at a fixed position,
 * and at Start it moves only the height there.
 */
using UnityEngine;

public class BackButtonPanelControl : MonoBehaviour
{
	/// <summary>
	/// Parking position used at Start (y only) and after the fade-out transition ends (all axes).
	/// </summary>
	private Vector3 _safePosition = new Vector3(0,170f,0);

	private UIPanel _panel;
	
	private void Awake()
	{
		_panel = GetComponent<UIPanel>();
        // Dismiss Back is the same transition FadeOutPanel plays, so the panel is parked only after
        // it is dismissed.
        EZTransition t = _panel.GetTransition(UIPanelManager.SHOW_MODE.DismissBack);
        t.AddTransitionEndDelegate(TransitionComplete);
	}
	
	private void OnEnable()
	{
		PlayButtonControl.OnPressPlayButton += FadeInPanel;
		MainMenuGuiManager.OnBackToDefault += FadeOutPanel;
		OptionsButtonControl.OnPressOptionsButton += FadeInPanel;
		GalleryButtonControl.OnPressGalleryButton += FadeInPanel;
		RemoveAdButtonControl.OnPressRemoveAdButton += FadeInPanel;
	}
	
	private void OnDisable()
	{
        PlayButtonControl.OnPressPlayButton -= FadeInPanel;
        MainMenuGuiManager.OnBackToDefault -= FadeOutPanel;
        OptionsButtonControl.OnPressOptionsButton -= FadeInPanel;
        GalleryButtonControl.OnPressGalleryButton -= FadeInPanel;
        RemoveAdButtonControl.OnPressRemoveAdButton -= FadeInPanel;
	}
	
	private void Start()
	{
        Vector3 currentPosition = transform.position;
        // Keeps the editor's x and z values and takes only the parking height.
        transform.position = new Vector3(currentPosition.x, _safePosition.y, currentPosition.z);
	}
	
	
	private void FadeOutPanel()
	{
        _panel.StartTransition("Dismiss Back");
	}
	
	private void FadeInPanel()
	{
        _panel.StartTransition("Bring In Back");
	}

	private void TransitionComplete(EZTransition trans)
	{
		// Sets x and z to zero as well as y.
		transform.position = _safePosition;
	}
}
