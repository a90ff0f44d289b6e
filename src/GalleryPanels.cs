/*
 * Serves as a base for gallery panels: subclasses call FadeInPanel and FadeOutPanel to start named
 * EZ GUI transitions on the same UIPanel, and when the Dismiss Back transition ends, the panel is
 * moved to (0, 150, 0). Awake fetches the panel, so it must run before the first fade.
 */
using UnityEngine;

public class GalleryPanels : MonoBehaviour
{
	private UIPanel _galleryPanel;
	private Vector3 _safePosition = new Vector3(0, 150, 0);

	protected void Awake()
	{
		_galleryPanel = GetComponent<UIPanel>();
		// Dismiss Back is the transition FadeOutPanel plays.
		EZTransition t = _galleryPanel.GetTransition(UIPanelManager.SHOW_MODE.DismissBack);
		t.AddTransitionEndDelegate(TransitionComplete);
	}

	private void TransitionComplete(EZTransition trans)
	{
		transform.position = _safePosition;
	}

	protected void FadeInPanel()
	{
		_galleryPanel.StartTransition("Bring In Forward");
	}

	protected void FadeOutPanel()
	{
		_galleryPanel.StartTransition("Dismiss Back");
	}
}
