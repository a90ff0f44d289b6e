/*
 * Sets the attached SpriteText's character size to 0.85 when the language is "tur" and to 1
 * otherwise, both at start and whenever LanguageControl switches the language.
 */
using UnityEngine;

public class RestoreTextSize : MonoBehaviour
{
    SpriteText _text;

    float _defaultSize = 1f;
    float _newSizeTur = 0.85f;

	void Start()
    {
        _text = GetComponent<SpriteText>();

        if(PlayerPrefs.GetString("Language", "eng") == "tur")
        {
            _text.SetCharacterSize(_newSizeTur);
        }
        else
        {
            _text.SetCharacterSize(_defaultSize);
        }
	}

    void OnEnable()
    {
        LanguageControl.OnSwitchLanguage += SwitchLanguage;
    }

    void OnDisable()
    {
        LanguageControl.OnSwitchLanguage -= SwitchLanguage;
    }

    /// <summary>
    /// Any code other than "tur", unknown ones included, restores size 1.
    /// </summary>
    void SwitchLanguage(string language)
    {
        if(language == "tur")
        {
            _text.SetCharacterSize(_newSizeTur);
        }
        else
        {
            _text.SetCharacterSize(_defaultSize);
        }
    }
}
