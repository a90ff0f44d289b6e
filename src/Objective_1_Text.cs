/*
 * Formats the level's "time" objective value, read as an int number of seconds, into mm:ss text at
 * start.
 */
using UnityEngine;

public class Objective_1_Text : MonoBehaviour 
{
	private SpriteText _text;

	
	private void Awake()
	{
		_text = GetComponent<SpriteText>();
	}
	
	
	private void Start()
	{
		int _bestTime = LoadObjectiveXMLData.LoadFromXml(UnitySingleton<GameManager>.Instance.levelName, "time");

		int _minutes = Mathf.FloorToInt(_bestTime / 60F);
		// For 125: minutes = floor(125/60) = 2 and seconds = 125 - 120 = 5, giving "02:05".
		int _seconds = Mathf.FloorToInt(_bestTime - _minutes * 60);

		string _textTime = string.Format("{0:00}:{1:00}", _minutes, _seconds);
		_text.Text = _textTime;
	}
}
