/*
 * Looks up one text key in seven languages once at start, optionally appends the current level id,
 * and shows the string for the stored language on the attached SpriteText. Later language changes
 * broadcast by LanguageControl swap the text from these cached strings, with no new lookup. The
 * switch handler uses _spriteText, which is assigned only in Start, so the cached strings and the
 * component must be ready before a switch event arrives.
 */
using UnityEngine;

public class ButtonLokalization : MonoBehaviour
{
    /// <summary>
    /// Key looked up under the "BasicTexts" group for each language code.
    /// </summary>
    public string text;
    /// <summary>
    /// When set, each translation gets a space and GameManager.Instance.levelId appended; a
    /// looked-up string "X" with level id 12 becomes "X 12".
    /// </summary>
    public bool addlevelId;

    /// <summary>
    /// One cached string per language code; the "bra" code's text is kept in _bra and shown by
    /// SetTextToPortuguese.
    /// </summary>
    private string _tur;
    private string _eng;
    private string _ger;
    private string _fre;
    private string _spa;
    private string _ita;
    private string _bra;
    private string _currentLanguage;
    private SpriteText _spriteText;

	void Start()
    {
        _tur = LoadObjectiveXMLData.ButtonName("BasicTexts", text, "tur");
        _eng = LoadObjectiveXMLData.ButtonName("BasicTexts", text, "eng");
        _ger = LoadObjectiveXMLData.ButtonName("BasicTexts", text, "ger");
        _fre = LoadObjectiveXMLData.ButtonName("BasicTexts", text, "fre");
        _spa = LoadObjectiveXMLData.ButtonName("BasicTexts", text, "spa");
        _ita = LoadObjectiveXMLData.ButtonName("BasicTexts", text, "ita");
        _bra = LoadObjectiveXMLData.ButtonName("BasicTexts", text, "bra");

        // The level id is read only here, so a later change to levelId does not reach text already
        // built.
        if(addlevelId)
        {
            _tur = _tur + " " + GameManager.Instance.levelId.ToString();
            _eng = _eng + " " + GameManager.Instance.levelId.ToString();
            _ger = _ger + " " + GameManager.Instance.levelId.ToString();
            _fre = _fre + " " + GameManager.Instance.levelId.ToString();
            _spa = _spa + " " + GameManager.Instance.levelId.ToString();
            _ita = _ita + " " + GameManager.Instance.levelId.ToString();
            _bra = _bra + " " + GameManager.Instance.levelId.ToString();
        }

        _spriteText = GetComponent<SpriteText>();

        // Falls back to "eng" when no "Language" key is stored; a stored code that matches no
        // branch leaves the SpriteText's existing text untouched.
        _currentLanguage = PlayerPrefs.GetString("Language", "eng");

        if(_currentLanguage == "tur")
        {
            SetTextToTurkish();
        }
        else if(_currentLanguage == "eng")
        {
            SetTextToEnglish();
        }
        else if(_currentLanguage == "ger")
        {
            SetTextToGerman();
        }
        else if(_currentLanguage == "fre")
        {
            SetTextToFrench();
        }
        else if(_currentLanguage == "spa")
        {
            SetTextToSpanish();
        }
        else if(_currentLanguage == "ita")
        {
            SetTextToItalian();
        }
        else if(_currentLanguage == "bra")
        {
            SetTextToPortuguese();
        }
    }

	void OnEnable()
    {
        // The static event holds a reference to this handler, so removing it in OnDisable keeps
        // disabled or destroyed buttons from being updated.
        LanguageControl.OnSwitchLanguage += SwitchLanguage;
    }

    void OnDisable()
    {
        LanguageControl.OnSwitchLanguage -= SwitchLanguage;
    }

    /// <summary>
    /// Uses the same code-to-text mapping as Start, so an unknown code also leaves the text
    /// unchanged here.
    /// </summary>
    void SwitchLanguage(string language)
    {
        if(language == "tur")
        {
            SetTextToTurkish();
        }
        else if(language == "eng")
        {
            SetTextToEnglish();
        }
        else if(language == "ger")
        {
            SetTextToGerman();
        }
        else if(language == "fre")
        {
            SetTextToFrench();
        }
        else if(language == "spa")
        {
            SetTextToSpanish();
        }
        else if(language == "ita")
        {
            SetTextToItalian();
        }
        else if(language == "bra")
        {
            SetTextToPortuguese();
        }
    }

    void SetTextToTurkish()
    {
        _spriteText.Text = _tur;
    }

    void SetTextToEnglish()
    {
        _spriteText.Text = _eng;
    }

    void SetTextToGerman()
    {
        _spriteText.Text = _ger;
    }

    void SetTextToFrench()
    {
        _spriteText.Text = _fre;
    }

    void SetTextToSpanish()
    {
        _spriteText.Text = _spa;     
    } 

    void SetTextToItalian()
    {
        _spriteText.Text = _ita;
    }

    void SetTextToPortuguese()
    {
        _spriteText.Text = _bra;
    }
}
