/*
 * Sets the attached text's character size to 0.55 for "spa", 0.6 for "bra" and 0.7 for any other
 * code, in Awake and on each language switch.
 */
using UnityEngine;

public class World_2_TextSize : MonoBehaviour
{
    SpriteText _text;

    float _defaultSize = 0.7f;
    float _newSizeSpa = 0.55f;
    float _newSizeBra = 0.6f;
	
    void Awake()
    {
        _text = GetComponent<SpriteText>();

        // Both branches read the same "Language" key with the same "eng" fallback, so a missing
        // key gives the 0.7 default.
        if(PlayerPrefs.GetString("Language", "eng") == "spa")
        {
            _text.SetCharacterSize(_newSizeSpa);
        }
        else if(PlayerPrefs.GetString("Language", "eng") == "bra")
        {
            _text.SetCharacterSize(_newSizeBra);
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
    /// Mirrors Awake; an unknown code falls through to 0.7.
    /// </summary>
    void SwitchLanguage(string language)
    {
        if(language == "spa")
        {
            _text.SetCharacterSize(_newSizeSpa);
        }
        else if(language == "bra")
        {
            _text.SetCharacterSize(_newSizeBra);
        }
        else
        {
            _text.SetCharacterSize(_defaultSize);
        }
    }
}
