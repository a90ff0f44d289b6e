/*
 * Shows the level's "blueStone" objective value as text at start, loaded from XML under the game
 * manager's level name.
 */
using UnityEngine;

public class Objective_2_Text : MonoBehaviour 
{
	private SpriteText _text;
	
	
	private void Awake()
	{
		_text = GetComponent<SpriteText>();
	}
	
	
	private void Start()
	{
		int _blueStone = LoadObjectiveXMLData.LoadFromXml(UnitySingleton<GameManager>.Instance.levelName, "blueStone");

		_text.Text = _blueStone.ToString();


	}
}
