/*
 * Runs the sound-effects on/off toggle in the options menu. Start shows the saved "MuteSfx" flag
 * on the button. Each tap in the Options state pauses or resumes effects through AudioManager,
 * saves the opposite flag and raises OnEnableSfx with the new on/off value.
 */
using UnityEngine;

public class SfxOnOffControl : MonoBehaviour
{
		public static event System.Action<bool> OnEnableSfx;
	
		private UIStateToggleBtn _sfxOnOffButton;
	
		// Use this for initialization
		private void Awake ()
		{
				_sfxOnOffButton = GetComponent<UIStateToggleBtn> ();
		}

		private void Start ()
		{
				IUIObject btn = (IUIObject)GetComponent (typeof(IUIObject));
				btn.AddInputDelegate (SfxButtonDelegate);
		
				// The flag doubles as the toggle state index: 0, the default meaning not muted,
				// selects state 0, and 1 selects state 1.
				int enableSfx = PlayerPrefs.GetInt ("MuteSfx", 0);
		
				_sfxOnOffButton.SetToggleState (enableSfx);
		}

		private void SfxButtonDelegate (ref POINTER_INFO ptr)
		{
				if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && 
			UnitySingleton<MainMenuGuiManager>.Instance.menuState == MainMenuGuiManager.MenuState.Options) {
			
						// Branches on the state shown when the tap arrives: "SfxOn" pauses effects
						// and stores 1, "SfxOff" resumes them and stores 0; any other state name
						// changes nothing.
						if (_sfxOnOffButton.StateName == "SfxOn") {
				
								UnitySingleton<AudioManager>.Instance.PauseSFX ();
				
								PlayerPrefs.SetInt ("MuteSfx", 1);
				
								if (OnEnableSfx != null)
										OnEnableSfx (false);
			
						} else if (_sfxOnOffButton.StateName == "SfxOff") {
				
								UnitySingleton<AudioManager>.Instance.UnPauseSFX ();
				
								PlayerPrefs.SetInt ("MuteSfx", 0);
				
								if (OnEnableSfx != null)
										OnEnableSfx (true);
			
						}

						UIManager.instance.blockInput = false;

						UnitySingleton<MainMenuSFX>.Instance.PlaySFX ();
				}
		}
}
