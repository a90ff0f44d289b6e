/*
 * Shows and hides the options panel through UIPanel transitions driven by menu and button events,
 * and parks the panel at a fixed position. FadeInPanel plays "Bring In Forward" when Options is
 * pressed. FadeOutPanel plays "Bring In Back" on going back to default or into Credits or Reset.
 * FadeOutPanel2 plays "Dismiss Back" for back-to-options and the No button.
 */
using UnityEngine;

public class OptionsPanel : MonoBehaviour
{
		private UIPanel _optionsPanel;
		/// <summary>
		/// Parking position. Start copies only its y value of 170, while TransitionComplete sets
		/// all three axes, so x and z become 0.
		/// </summary>
		private Vector3 _safePosition = new Vector3 (0, 170, 0);
	
		// Use this for initialization
		private void Awake ()
		{
				_optionsPanel = GetComponent<UIPanel> ();
				// Only the end of the BringInBack transition snaps the panel to the parking
				// position; the other transitions leave the panel wherever they finish.
				EZTransition trans = _optionsPanel.GetTransition(UIPanelManager.SHOW_MODE.BringInBack);
				trans.AddTransitionEndDelegate (TransitionComplete);
		}
	
		private void OnEnable ()
		{
				MainMenuGuiManager.OnBackToDefault += FadeOutPanel;
				MainMenuGuiManager.OnBackToOptions += FadeOutPanel2;
		
				OptionsButtonControl.OnPressOptionsButton += FadeInPanel;
				CreditsButtonControl.OnPressCreditsButton += FadeOutPanel;
				ResetGameButtonControl.OnPressResetButton += FadeOutPanel;
				NoButtonControl.OnPressNoButton += FadeOutPanel2;
		}

		private void OnDisable ()
		{
				MainMenuGuiManager.OnBackToDefault -= FadeOutPanel;
				MainMenuGuiManager.OnBackToOptions -= FadeOutPanel2;
		
				OptionsButtonControl.OnPressOptionsButton -= FadeInPanel;
				CreditsButtonControl.OnPressCreditsButton -= FadeOutPanel;
				ResetGameButtonControl.OnPressResetButton -= FadeOutPanel;
				NoButtonControl.OnPressNoButton -= FadeOutPanel2;
		}
	
		// Use this for initialization
		private void Start ()
		{
				Vector3 pos = transform.position;
		
				transform.position = new Vector3 (pos.x, _safePosition.y, pos.z);
		}

		private void TransitionComplete (EZTransition _trans)
		{
				_optionsPanel.transform.position = _safePosition;
		}
	
		private void FadeInPanel ()
		{
				_optionsPanel.StartTransition ("Bring In Forward");
		}
	
		private void FadeOutPanel ()
		{
				_optionsPanel.StartTransition ("Bring In Back");
		}
	
		private void FadeOutPanel2 ()
		{
				_optionsPanel.StartTransition ("Dismiss Back");
		}
}
