/*
 * Fixes the attached text's character size at 0.7 in Awake and does not react to language changes.
 */
using UnityEngine;

public class World_4_TextSize : MonoBehaviour
{
    SpriteText _text;

    float _defaultSize = 0.7f;

	void Awake()
    {
        _text = GetComponent<SpriteText>();
        _text.SetCharacterSize(_defaultSize);
	}
}
