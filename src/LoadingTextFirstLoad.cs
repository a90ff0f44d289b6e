/*
 * On first launch, when no "Language" preference exists, picks a language code from the device's
 * system language and saves it, so text components that read "Language" later find a value. An
 * existing choice is never overwritten.
 */
using UnityEngine;

public class LoadingTextFirstLoad : MonoBehaviour
{
	/// <summary>
	/// Runs in Awake, before the Start methods that read "Language" in the same scene load.
	/// </summary>
	void Awake()
    {
        bool hasLanguage = PlayerPrefs.HasKey("Language");

        if(hasLanguage == false)
        {
            if(Application.systemLanguage == SystemLanguage.Turkish)
            {
                PlayerPrefs.SetString("Language", "tur");
            }
            else if(Application.systemLanguage == SystemLanguage.English)
            {
                PlayerPrefs.SetString("Language", "eng");
            }
            else if(Application.systemLanguage == SystemLanguage.German)
            {
                PlayerPrefs.SetString("Language", "ger");
            }
            else if(Application.systemLanguage == SystemLanguage.French)
            {
                PlayerPrefs.SetString("Language", "fre");
            }
            else if(Application.systemLanguage == SystemLanguage.Spanish)
            {
                PlayerPrefs.SetString("Language", "spa");
            }
            else if(Application.systemLanguage == SystemLanguage.Italian)
            {
                PlayerPrefs.SetString("Language", "ita");
            }
            else if(Application.systemLanguage == SystemLanguage.Portuguese)
            {
                PlayerPrefs.SetString("Language", "bra");
            }
            else
            {
                PlayerPrefs.SetString("Language", "eng");
            }

            // Writes the new preference to storage at once instead of waiting for the application
            // to quit.
            PlayerPrefs.Save();
        }
	}
}
