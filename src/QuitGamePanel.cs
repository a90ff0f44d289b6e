/*
 * Animates the quit confirmation panel. It plays "Bring In Forward" when the menu raises
 * OnQuitTheGame, and "Dismiss Back" when the quit No button is pressed or the menu returns to
 * default. When the DismissBack transition ends, the panel is parked at (0, 170, 0); Start applies
 * only that y value and keeps x and z.
 */
using UnityEngine;

public class QuitGamePanel : MonoBehaviour
{
		private UIPanel _quitPanel;
		private Vector3 _safePosition = new Vector3 (0, 170, 0);
	
		// Use this for initialization
		private void Awake ()
		{
				_quitPanel = GetComponent<UIPanel> ();
				EZTransition trans = _quitPanel.GetTransition(UIPanelManager.SHOW_MODE.DismissBack);
				trans.AddTransitionEndDelegate (TransitionComplete);
		}
	
		private void OnEnable ()
		{
				MainMenuGuiManager.OnBackToDefault += FadeOutPanel;
				MainMenuGuiManager.OnQuitTheGame += FadeInPanel;
				QuitNoButtonControl.OnPressQuitNoButton += FadeOutPanel;
		}

		private void OnDisable ()
		{
				MainMenuGuiManager.OnBackToDefault -= FadeOutPanel;
				MainMenuGuiManager.OnQuitTheGame -= FadeInPanel;
				QuitNoButtonControl.OnPressQuitNoButton -= FadeOutPanel;
		}
	
		// Use this for initialization
		private void Start ()
		{
				Vector3 pos = transform.position;
		
				transform.position = new Vector3 (pos.x, _safePosition.y, pos.z);
		}

		/// <summary>
		/// Runs after every DismissBack finish, so the parking position is restored whichever event
		/// hid the panel.
		/// </summary>
		private void TransitionComplete (EZTransition _trans)
		{
				_quitPanel.transform.position = _safePosition;
		}
	
		private void FadeInPanel ()
		{
				_quitPanel.StartTransition ("Bring In Forward");
		}
	
		private void FadeOutPanel ()
		{
				_quitPanel.StartTransition ("Dismiss Back");
		}
}
