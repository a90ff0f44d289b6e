/*
 * Links this level button's gamepad neighbours at Start by looking up level buttons by name from
 * the configured ids.
 */
using UnityEngine;

public class CompassObjectFinder : MonoBehaviour {

	public int nextRightId;
	public int nextLeftId;
	public int nextUpId;
	public int nextDownId;
	
	private void Start()
	{
		UIGamepadCompass _uiGamePadCompass = GetComponent<UIGamepadCompass>();
		
		// Names are built as LevelButton_ plus the id, so id 5 looks up LevelButton_5;
		// GameObject.Find returns null when no active object has that name, leaving that direction
		// without a neighbour.
		GameObject _nextRight = GameObject.Find("LevelButton_" + nextRightId);
		GameObject _nextLeft = GameObject.Find("LevelButton_" + nextLeftId);
		GameObject _nextUp = GameObject.Find("LevelButton_" + nextUpId);
		GameObject _nextDown = GameObject.Find("LevelButton_" + nextDownId);
		
		_uiGamePadCompass.nextRight = _nextRight;
		_uiGamePadCompass.nextLeft = _nextLeft;
		_uiGamePadCompass.nextUp = _nextUp;
		_uiGamePadCompass.nextDown = _nextDown;
	}
}
