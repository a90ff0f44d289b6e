/*
 * Sends GameAnalytics design events for level play. It subscribes to game, trigger and button
 * events in OnEnable and unsubscribes in OnDisable, and each handler sends one or two events. A
 * level load reports the time since Awake, and death and self-elimination report the player
 * position. Restarts and main-menu exits are labelled by whether EndOfLevel has already run.
 */
using UnityEngine;

public class GA_EventManager : MonoBehaviour {

	private float _startTime;
	private float _elapsedTime;
	private int _pauseCount;
	private bool _isEndOfLevel;
	private int _selfEliminate;
	private Transform _player;

	private void Awake () 
	{
		_startTime = Time.time;
	}
	
	private void Start () 
	{
		// _player is looked up in Start, so PlayerIsDead and SelfEliminatePlayer rely on Start
		// having run first.
		_player = GameObject.FindGameObjectWithTag("Player").transform;
	}
		
	private void OnEnable () {

		GameManager.OnLoadLevel += LoadLevel;
		DeathTrigger.OnPlayerIsDead += PlayerIsDead;
		RestartLevelButtonControl.OnPressRestartButton += RestartLevel;
		EndOfLevelTrigger.OnEndOfLevel += EndOfLevel;
		MainMenuButtonControl.OnPressMainMenuButton += LoadMainMenu;
		GuiManager.OnPauseTheGame += PauseTheGame;
		CheckForWrongFalling.OnSelfEliminatePlayer += SelfEliminatePlayer;
		
		return;
	}

	private void OnDisable () {

		GameManager.OnLoadLevel -= LoadLevel;
		DeathTrigger.OnPlayerIsDead -= PlayerIsDead;
		RestartLevelButtonControl.OnPressRestartButton -= RestartLevel;
		EndOfLevelTrigger.OnEndOfLevel -= EndOfLevel;
		MainMenuButtonControl.OnPressMainMenuButton -= LoadMainMenu;
		GuiManager.OnPauseTheGame -= PauseTheGame;
		CheckForWrongFalling.OnSelfEliminatePlayer -= SelfEliminatePlayer;
		
		return;
	}

	private void LoadLevel () {

		// _startTime is captured once in Awake, so this is the time since this component woke.
		_elapsedTime = Time.time - _startTime;
		GA.API.Design.NewEvent( GameManager.Instance.levelName, _elapsedTime );
		
		return;
	}

	private void PlayerIsDead () {
		GA.API.Design.NewEvent( "PlayerDead", _player.position );

		return;
	}

	private void RestartLevel () {
		if (_isEndOfLevel) {
			// player has reached the end of the level
 			GA.API.Design.NewEvent("RestartAtTheEnd", GameManager.Instance.levelId);
		} else {
 			GA.API.Design.NewEvent("RestartWhenPlay", GameManager.Instance.levelId);
		}
		return;
	}

	private void EndOfLevel () {
		// Once set, this flag is not cleared in this class, so later restarts and menu exits use
		// the "AtTheEnd" labels.
		_isEndOfLevel = true;

		// The float cast avoids integer division; 30 stones against a threshold of 40 gives 0.75 ×
		// 100 = 75.
		var _percentage = Mathf.FloorToInt((float)GameManager.Instance.blueStoneCount / ObjectiveManager.Instance._objective_2_Threshold * 100);
		
 		GA.API.Design.NewEvent("BluestonePercentage", _percentage);
 		GA.API.Design.NewEvent("HaltCount", GameManager.Instance.stopCount);
		
		return;
	}

	private void LoadMainMenu () {
		if (_isEndOfLevel) {
			// player has reached the end of the level
 			GA.API.Design.NewEvent("ToMenuAtTheEnd", GameManager.Instance.levelId);
		} else {
 			GA.API.Design.NewEvent("ToMenuWhenPlay", GameManager.Instance.levelId);
		}
		return;
	}

	private void PauseTheGame (bool isPaused) {
		if (isPaused) {
			// Only pauses are counted, and the count sent is cumulative, so the third pause sends
			// 3.
			_pauseCount++;
 			GA.API.Design.NewEvent("PauseCount", _pauseCount);
		}
		return;
	}

	private void SelfEliminatePlayer () {
		_selfEliminate++;
 		GA.API.Design.NewEvent("SelfEliminate", _player.position);
		return;
	}
}
