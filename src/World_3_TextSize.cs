/*
 * Sets the attached text's character size to 0.6 for "ger" and to 0.7 otherwise, in Awake and
 * again whenever LanguageControl switches the language.
 */
using UnityEngine;

public class World_3_TextSize : MonoBehaviour
{
    SpriteText _text;

    float _defaultSize = 0.7f;
    float _newSize = 0.6f;

    void Awake()
    {
        _text = GetComponent<SpriteText>();

        if(PlayerPrefs.GetString("Language", "eng") == "ger")
        {
            _text.SetCharacterSize(_newSize);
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
    /// Every code other than "ger", unknown ones included, returns the size to 0.7.
    /// </summary>
    void SwitchLanguage(string language)
    {
        if(language == "ger")
        {
            _text.SetCharacterSize(_newSize);
        }
        else
        {
            _text.SetCharacterSize(_defaultSize);
        }
    }
}
