/*
 * Keeps the language toggle button and the saved "Language" preference in step. Awake seeds the
 * preference from the device language when it is missing, then shows the saved language on the
 * toggle. Start registers the tap handler. Each tap in the Options menu advances to the next
 * language in a fixed cycle, saves its code and announces the code through OnSwitchLanguage.
 */
using UnityEngine;

public class LanguageControl : MonoBehaviour
{
		public static event System.Action<string> OnSwitchLanguage;
		/// <summary>
		/// The toggle's state indices and state names must follow the same order as the cycle in
		/// LanguageButtonDelegate, or the button and the saved language drift apart.
		/// </summary>
		private UIStateToggleBtn _languageButton;

		// Use this for initialization
		private void Awake ()
		{
				_languageButton = GetComponent<UIStateToggleBtn> ();

				// The preference is written only when the key is missing, so a language chosen
				// earlier survives restarts and the device language is read only that first time.
				bool hasPref = PlayerPrefs.HasKey ("Language");

				if (!hasPref) {
						//set runtime to players default language
						if (Application.systemLanguage == SystemLanguage.Turkish) {
								PlayerPrefs.SetString ("Language", "tur");
						} else if (Application.systemLanguage == SystemLanguage.English) {
								PlayerPrefs.SetString ("Language", "eng");
						} else if (Application.systemLanguage == SystemLanguage.German) {
								PlayerPrefs.SetString ("Language", "ger");
						} else if (Application.systemLanguage == SystemLanguage.French) {
								PlayerPrefs.SetString ("Language", "fre");
						} else if (Application.systemLanguage == SystemLanguage.Spanish) {
								PlayerPrefs.SetString ("Language", "spa");
						} else if (Application.systemLanguage == SystemLanguage.Italian) {
								PlayerPrefs.SetString ("Language", "ita");
						} else if (Application.systemLanguage == SystemLanguage.Portuguese) {
								PlayerPrefs.SetString ("Language", "bra");
						} else {
								PlayerPrefs.SetString ("Language", "eng");
						}
			
						PlayerPrefs.Save ();
				}
		
				// A stored code that none of the branches below matches leaves the toggle in
				// whatever state it already has.
				string currentLanguage = PlayerPrefs.GetString ("Language", "eng");
		
				//ltr sweep them
				if (currentLanguage == "tur") {
						_languageButton.SetToggleState (0);
				} else if (currentLanguage == "eng") {
						_languageButton.SetToggleState (1);
				} else if (currentLanguage == "ger") {
						_languageButton.SetToggleState (2);
				} else if (currentLanguage == "fre") {
						_languageButton.SetToggleState (3);
				} else if (currentLanguage == "spa") {
						_languageButton.SetToggleState (4);
				} else if (currentLanguage == "ita") {
						_languageButton.SetToggleState (5);
				} else if (currentLanguage == "bra") {
						_languageButton.SetToggleState (6);
				}

		}

		private void Start ()
		{
				IUIObject btn = (IUIObject)GetComponent (typeof(IUIObject));
				btn.AddInputDelegate (LanguageButtonDelegate);
		}

		private void LanguageButtonDelegate (ref POINTER_INFO ptr)
		{
				if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && 
						UnitySingleton<MainMenuGuiManager>.Instance.menuState == MainMenuGuiManager.MenuState.Options) {
						
			
						// The next language comes from the button's current state name, not from
						// the preference. For example, "spanish" saves and broadcasts "ita", and
						// "portuguese" wraps around to "tur". A state name outside the seven saves
						// nothing and fires no event, but the input release and sound below still
						// run.
						if (_languageButton.StateName == "turkish") {
								PlayerPrefs.SetString ("Language", "eng");
						
								if (OnSwitchLanguage != null) {
										OnSwitchLanguage ("eng");
								}
                
				
						} else if (_languageButton.StateName == "english") {
								PlayerPrefs.SetString ("Language", "ger");
						
								if (OnSwitchLanguage != null) {
										OnSwitchLanguage ("ger");
								}
				
						} else if (_languageButton.StateName == "german") {
								PlayerPrefs.SetString ("Language", "fre");
						
								if (OnSwitchLanguage != null) {
										OnSwitchLanguage ("fre");
								}
				
						} else if (_languageButton.StateName == "french") {
								PlayerPrefs.SetString ("Language", "spa");
						
								if (OnSwitchLanguage != null) {
										OnSwitchLanguage ("spa");
								}
				
						} else if (_languageButton.StateName == "spanish") {
								PlayerPrefs.SetString ("Language", "ita");
						
								if (OnSwitchLanguage != null) {
										OnSwitchLanguage ("ita");
								}
				
						} else if (_languageButton.StateName == "italian") {
								PlayerPrefs.SetString ("Language", "bra");
						
								if (OnSwitchLanguage != null) {
										OnSwitchLanguage ("bra");
								}
			
						} else if (_languageButton.StateName == "portuguese") {
								PlayerPrefs.SetString ("Language", "tur");
						
								if (OnSwitchLanguage != null) {
										OnSwitchLanguage ("tur");
								}
						}

						UIManager.instance.blockInput = false;

						UnitySingleton<MainMenuSFX>.Instance.PlaySFX ();
				}
		}
}
