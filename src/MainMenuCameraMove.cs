/*
 * Moves the main-menu camera panel between three positions by playing named UIPanel transitions in
 * response to menu events. ToDefault plays "Bring In Forward", ToStepOne plays "Bring In Back" and
 * ToStepTwo plays "Dismiss Back". Play, Options, Gallery, No, remove-ads, quit and the
 * back-to-world, back-to-options and back-to-gallery events lead to step one. Credits, reset,
 * image and audio gallery and the four world buttons lead to step two. Going back to default and
 * the quit No button return to the default view.
 */
using UnityEngine;

public class MainMenuCameraMove : MonoBehaviour
{
		/// <summary>
		/// Set in Awake, which Unity runs before OnEnable, so it is assigned before any subscribed
		/// handler can run.
		/// </summary>
		private UIPanel _cameraPanel;
	
		// Use this for initialization
		private void Awake ()
		{
				_cameraPanel = GetComponent<UIPanel> ();
		}

		private void OnEnable ()
		{
				// These events are static, so each subscription must be removed in OnDisable;
				// otherwise a disabled or destroyed instance would remain in their invocation
				// lists.
				MainMenuGuiManager.OnBackToDefault += ToDefault;
				MainMenuGuiManager.OnBackToWorldSelection += ToStepOne;
				MainMenuGuiManager.OnBackToOptions += ToStepOne;
				MainMenuGuiManager.OnBackToGallerySelection += ToStepOne;
				MainMenuGuiManager.OnQuitTheGame += ToStepOne;
		
				PlayButtonControl.OnPressPlayButton += ToStepOne;
				OptionsButtonControl.OnPressOptionsButton += ToStepOne;
				GalleryButtonControl.OnPressGalleryButton += ToStepOne;
				CreditsButtonControl.OnPressCreditsButton += ToStepTwo;
				ResetGameButtonControl.OnPressResetButton += ToStepTwo;
				NoButtonControl.OnPressNoButton += ToStepOne;
		
				ImageGalleryButtonControl.OnPressImageGalleryButton += ToStepTwo;
				AudioGalleryButtonControl.OnPressAudioGalleryButton += ToStepTwo;
		
				World_1_ButtonControl.OnPressWorld_1_Button += ToStepTwo;
				World_2_ButtonControl.OnPressWorld_2_Button += ToStepTwo;
				World_3_ButtonControl.OnPressWorld_3_Button += ToStepTwo;
				World_4_ButtonControl.OnPressWorld_4_Button += ToStepTwo;
		
				QuitNoButtonControl.OnPressQuitNoButton += ToDefault;
				RemoveAdButtonControl.OnPressRemoveAdButton += ToStepOne;
		}

		private void OnDisable ()
		{
				MainMenuGuiManager.OnBackToDefault -= ToDefault;
				MainMenuGuiManager.OnBackToWorldSelection -= ToStepOne;
				MainMenuGuiManager.OnBackToOptions -= ToStepOne;
				MainMenuGuiManager.OnBackToGallerySelection -= ToStepOne;
				MainMenuGuiManager.OnQuitTheGame -= ToStepOne;

				PlayButtonControl.OnPressPlayButton -= ToStepOne;
				OptionsButtonControl.OnPressOptionsButton -= ToStepOne;
				GalleryButtonControl.OnPressGalleryButton -= ToStepOne;
				CreditsButtonControl.OnPressCreditsButton -= ToStepTwo;
				ResetGameButtonControl.OnPressResetButton -= ToStepTwo;
				NoButtonControl.OnPressNoButton -= ToStepOne;
		
				ImageGalleryButtonControl.OnPressImageGalleryButton -= ToStepTwo;
				AudioGalleryButtonControl.OnPressAudioGalleryButton -= ToStepTwo;
		
				World_1_ButtonControl.OnPressWorld_1_Button -= ToStepTwo;
				World_2_ButtonControl.OnPressWorld_2_Button -= ToStepTwo;
				World_3_ButtonControl.OnPressWorld_3_Button -= ToStepTwo;
				World_4_ButtonControl.OnPressWorld_4_Button -= ToStepTwo;
		
				QuitNoButtonControl.OnPressQuitNoButton -= ToDefault;
				RemoveAdButtonControl.OnPressRemoveAdButton -= ToStepOne;
		}
	
		/// <summary>
		/// StartTransition takes the transition by name, so these strings must match transitions
		/// defined on the panel.
		/// </summary>
		private void ToStepOne ()
		{
				_cameraPanel.StartTransition ("Bring In Back");
		}

		private void ToStepTwo ()
		{
				_cameraPanel.StartTransition ("Dismiss Back");
		}

		private void ToDefault ()
		{
				_cameraPanel.StartTransition ("Bring In Forward");
		}
}
