/*
 * Runs the music on/off toggle in the options menu. Start shows the saved "MuteMusic" flag on the
 * button. Each tap in the Options state pauses or resumes music through AudioManager, saves the
 * opposite flag and raises OnEnableMusic with the new on/off value.
 */
using UnityEngine;

public class MusicOnOffControl : MonoBehaviour
{
		public static event System.Action<bool> OnEnableMusic;

		private UIStateToggleBtn _musicOnOffButton;

		// Use this for initialization
		private void Awake ()
		{
				_musicOnOffButton = GetComponent<UIStateToggleBtn> ();
		}

		private void Start ()
		{
				IUIObject btn = (IUIObject)GetComponent (typeof(IUIObject));
				btn.AddInputDelegate (MusicButtonDelegate);
		
				// The flag doubles as the toggle state index: 0, the default meaning not muted,
				// selects state 0, and 1 selects state 1.
				int enableMusic = PlayerPrefs.GetInt ("MuteMusic", 0);
		
				_musicOnOffButton.SetToggleState (enableMusic);
		}

		private void MusicButtonDelegate (ref POINTER_INFO ptr)
		{
				if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && 
			UnitySingleton<MainMenuGuiManager>.Instance.menuState == MainMenuGuiManager.MenuState.Options) {
			
						// Branches on the state shown when the tap arrives: "MusicOn" pauses music
						// and stores 1, "MusicOff" resumes it and stores 0.
						if (_musicOnOffButton.StateName == "MusicOn") {
				
								UnitySingleton<AudioManager>.Instance.PauseMusic ();
				
								PlayerPrefs.SetInt ("MuteMusic", 1);
				
								if (OnEnableMusic != null)
										OnEnableMusic (false);
			
						} else if (_musicOnOffButton.StateName == "MusicOff") {
				
								UnitySingleton<AudioManager>.Instance.UnPauseMusic ();
				
								PlayerPrefs.SetInt ("MuteMusic", 0);
				
								if (OnEnableMusic != null)
										OnEnableMusic (true);
						}

						UIManager.instance.blockInput = false;

						UnitySingleton<MainMenuSFX>.Instance.PlaySFX ();
				}
		}
}
