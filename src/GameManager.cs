/*
 * Runs one level's lifecycle: it reads the level number from the loaded scene name, loads saved
 * bests and lifetime action totals from PlayerPrefs, and reacts to static events from triggers,
 * the screen wipe and the ad manager. Deaths and self-eliminations roll the collectible counts
 * back to the last checkpoint. Reaching the end freezes the statistics, writes bests and totals,
 * and unlocks the next level. It then raises timed events so other components show the star,
 * objective, new-item and buttons panels. Pause, restart, main-menu and next-level requests come
 * from Update's key and joystick polling or from public calls, and every scene change here goes
 * through one delayed loader.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class GameManager : UnitySingleton<GameManager> {
	
	/// <summary>
	/// Static events let UI and player components react without a reference to this instance; each
	/// is checked for null before it is raised, because an event with no subscribers is null.
	/// </summary>
	static public event Action OnResetCharacter;
	static public event Action OnGameOver;
	static public event Action OnGetObjectivesResults;
	static public event Action OnLoadLevel;
	static public event Action OnLoadNextLevel;
	static public event Action OnStartToRun;
	static public event Action OnCallObjectivePanel;
	/// <summary>
	/// Raised from EndOfLevel with the delay before the objective panel first and the gap between
	/// star animations second.
	/// </summary>
	static public event Action<float, float> OnCallStarPanel;
	static public event Action OnCallButtonsPanel;
	static public event Action OnCallNewItemPanel;

    public int levelId { get; private set; }
    public string levelName { get; private set; }
	/// <summary>
	/// Best counts saved for this level are read once in Awake and not refreshed after SaveAll, so
	/// UnlockNewItem measures gains against the best from before this run.
	/// </summary>
	public int thisLevelSavedBlueStoneCount;
	public int thisLevelSavedMedallionCount;
	public int currentTotalPerfectFinish;
	[SerializeField] int _blueStoneCount;
	/// <summary>
	/// Counts captured at the last checkpoint; they stay 0 until one is reached, so a reset before
	/// any checkpoint empties both counters.
	/// </summary>
	int _checkPointBlueStoneCount;
	[SerializeField] int _medallionCount;
	int _checkPointMedallionCount;
	bool _levelIsLoading;
	bool _gameIsEnding;
	[SerializeField] float _waitTimeBeforeReset = 2f;
	/// <summary>
	/// Stones or medallions still needed to reach the next lifetime threshold, set in Awake and
	/// compared in UnlockNewItem.
	/// </summary>
	float _targetBlueStoneToUnlockItem;
	float _targetMedallionToUnlockItem;
	/// <summary>
	/// Each death subtracts one; only reaching exactly 0 raises OnGameOver, and any other value,
	/// including a negative one, schedules a reset.
	/// </summary>
	[SerializeField] int _lifeCount = 9999;
	[SerializeField] int _totalLevelCount = 40;
	[SerializeField] float _waitForObjectivePanel = 2.0f;
	[SerializeField] float _waitNextStarAnimation = 0.4f;
	[SerializeField] float _waitForButtonsPanel = 0.75f;
	/// <summary>
	/// Set by LevelStarted, and by SoftReset only while no checkpoint has been reached, so after a
	/// checkpoint the timer keeps running through deaths.
	/// </summary>
	float _levelStartTime;
	bool _isPlayerDead;
	bool _reachedCheckPoint;
	/// <summary>
	/// Set by the ad manager's event and cleared by the next SoftReset; while it is set,
	/// OnApplicationPause does not open the pause menu.
	/// </summary>
	bool _isShowingAdMobInterstitial;


    public int lifeCount {
        get { return _lifeCount; }
        set { _lifeCount = value; }
    }

    public int blueStoneCount {
        get { return _blueStoneCount; }
        set { _blueStoneCount = value; }
    }

    public int medallionCount {
        get { return _medallionCount; }
        set { _medallionCount = value; }
    }

    /// <summary>
    /// While the level runs this is the live time since start; once _gameIsEnding is set it returns
    /// the frozen levelCompleteTime, e.g. a start at 12.0 and a finish at 47.5 give 35.5 from then
    /// on.
    /// </summary>
    public float passedTime {
        get {
			if (!_gameIsEnding) {
            	return Time.time - _levelStartTime;
			} else {
				return levelCompleteTime;
			}
        }
    }

    public bool reachFinish { get; private set; }
    public float levelCompleteTime { get; private set; }
    public int doubeJumpCount{ get; set; }
    public int stopCount{ get; set; }
	public int rollCount { get; set; }
    public float glideTime{ get; set; }
    public bool didPerfectFinish{ get; private set; }
    public bool hasStopped{ get; private set; }
    public int doubleJumpCountTotal{ get; private set; }
    public int stopCountTotal{ get; private set; }
	public int rollCountTotal { get; private set; }
    public float glideTimeTotal{ get; private set; }
    /// <summary>
    /// Read straight from PlayerPrefs on every access, so it reflects the increment SaveAll writes.
    /// </summary>
    public int perfectFinishTotal{ get { return PlayerPrefs.GetInt("TotalPerfectFinish", 0); } }
	/// <summary>
	/// Moves unlock by level number: double jump from 2, halt from 4, glide from 21, roll from 31;
	/// level 20, for example, allows double jump and halt only.
	/// </summary>
	public bool canDoubleJumpAction { get { return levelId >= 2; } }
	public bool canHaltAction { get { return levelId >= 4; } }
	public bool canGlideAction { get { return levelId >= 21; } }
	public bool canRollAction { get { return levelId >= 31; } }
    public bool levelHasStarted{ get; set; }
    public bool gameHasPaused{ get; set; }
    public bool _wipeFinished{ get; private set; }
    public float starAnimationsDuration { get; set; }
    public bool hasSelectedMenuAction { get; set; }


	void Awake() {
		// Requires a scene object named MANAGERS; without it GameObject.Find returns null and this
		// line throws.
		transform.parent = GameObject.Find("MANAGERS").transform;
		transform.localPosition = new Vector3(0, 0, 0);
		levelId = GetLevelId(Application.loadedLevelName);
		levelName = "Level_" + levelId.ToString();
		thisLevelSavedBlueStoneCount = PlayerPrefs.GetInt(levelName + "_BlueStoneCount", 0);
		thisLevelSavedMedallionCount = PlayerPrefs.GetInt(levelName + "_MedallionCount", 0);
		currentTotalPerfectFinish = perfectFinishTotal;
		doubleJumpCountTotal = PlayerPrefs.GetInt("TotalDoubleJumpCount", 0);
		stopCountTotal = PlayerPrefs.GetInt("TotalStopCount", 0);
		rollCountTotal = PlayerPrefs.GetInt("TotalRollCount", 0);
		// Glide time is stored as whole seconds in an int, so the total is read back with GetInt.
		glideTimeTotal = PlayerPrefs.GetInt("TotalGlideTime", 0);
		levelHasStarted = false;
		// Distance to the next multiple of the threshold: with a threshold of 10 and 23 stones
		// collected overall, 23 % 10 = 3 and the target is 7; at an exact multiple such as 30 the
		// target is a full 10.
		_targetBlueStoneToUnlockItem = GetSaveData.imageThreshold - (GetSaveData.totalBlueStone % GetSaveData.imageThreshold);
		_targetMedallionToUnlockItem = GetSaveData.audioThreshold - (GetSaveData.totalMedallion % GetSaveData.audioThreshold);
    }

	#region REGISTERING EVENTS THINGS
	/// <summary>
	/// Each subscription is paired with a removal in OnDisable, so a disabled or destroyed manager
	/// stops receiving the static events.
	/// </summary>
	void OnEnable () {
		DeathTrigger.OnPlayerIsDead += Dead;
		CheckPointTrigger.OnActivateCheckPoint += ActivateCheckPoint;
		EndOfLevelTrigger.OnEndOfLevel += EndOfLevel;
		MutePlayerControl.OnDisableControl += DisableControl;
		ScreenWipe.OnFinishWipeAnimation += WipeAnimationFinish;
		CheckForWrongFalling.OnSelfEliminatePlayer += SoftReset;
		InGameShowAdManager.OnShowAdMobIntertitial += PreShowAdMobIntersitital;
	}

	
	void OnDisable() {
		DeathTrigger.OnPlayerIsDead -= Dead;
		CheckPointTrigger.OnActivateCheckPoint -= ActivateCheckPoint;
		EndOfLevelTrigger.OnEndOfLevel -= EndOfLevel;
		MutePlayerControl.OnDisableControl -= DisableControl;
		ScreenWipe.OnFinishWipeAnimation -= WipeAnimationFinish;
		CheckForWrongFalling.OnSelfEliminatePlayer -= SoftReset;
		InGameShowAdManager.OnShowAdMobIntertitial -= PreShowAdMobIntersitital;
	}
	#endregion

	
	void OnApplicationPause(bool pause) {
		// Saves action totals and opens the pause menu when the app is backgrounded, but not while
		// an interstitial is showing, after the level has ended, before the opening wipe is done,
		// or when the menu is already open.
		if (!_isShowingAdMobInterstitial && pause && !_gameIsEnding && _wipeFinished && !GuiManager.Instance.paused) {
			SaveInGameData();
			GuiManager.Instance.PauseGame();
		}
	}


	/// <summary>
	/// With a joystick, Pause opens the menu during play; while paused X restarts, Y goes to the
	/// main menu and escape resumes; after the end X, Y and A restart, open the menu or load the
	/// next level. Without a joystick only escape toggles pause. _levelIsLoading is set before each
	/// load so that further presses during the load delay start nothing more.
	/// </summary>
	void Update() {
		if (PlayerInput.joystickConnected) {
            if (_wipeFinished && !_gameIsEnding) {
                if (!gameHasPaused && !GuiManager.Instance.paused) {
                    if (PlayerInput.JoyButtonDown("Pause")) {
                        GuiManager.Instance.PauseGame();
                    }
                } else if (gameHasPaused && !_levelIsLoading) {
                    if (PlayerInput.JoyButtonDown("X")) {
                        _levelIsLoading = true;
                        RestartLevel();
                    } else if (PlayerInput.JoyButtonDown("Y")) {
                        _levelIsLoading = true;
                        LoadMainMenu();
                    } else if (PlayerInput.EscapeButtonDown()) {
                        GuiManager.Instance.UnPauseGame();
                    }
                }
            } else if (_gameIsEnding && PlayerInput.canUseJoyButton && !_levelIsLoading) {
                if (PlayerInput.JoyButtonDown("X")) {
                    _levelIsLoading = true;
                    RestartLevel();
                } else if (PlayerInput.JoyButtonDown("Y")) {
                    _levelIsLoading = true;
                    LoadMainMenu();
                } else if (PlayerInput.JoyButtonDown("A")) {
                    _levelIsLoading = true;
                    LoadNextLevel();
                }
            }
        } else if (!PlayerInput.joystickConnected && _wipeFinished && !_gameIsEnding) {
            if (!gameHasPaused && !GuiManager.Instance.paused) {
                if (PlayerInput.EscapeButtonDown()) {
                    GuiManager.Instance.PauseGame();
                }
            } else if (gameHasPaused && !_levelIsLoading) {
	            if (PlayerInput.EscapeButtonDown()) {
                    GuiManager.Instance.UnPauseGame();
                }
            }
        }
	}


	/// <summary>
	/// _isPlayerDead is set after either branch and never cleared in this class, so any death in
	/// the level rules out a perfect finish.
	/// </summary>
	void Dead() {
		lifeCount--;
		if (lifeCount != 0) {
			StartCoroutine(Reset());
		} else if (lifeCount <= 0 && OnGameOver != null) {
			OnGameOver();
		}
		_isPlayerDead = true;
	}


	/// <summary>
	/// The trigger's id is not used; only the counts at activation are stored.
	/// </summary>
	void ActivateCheckPoint(int gameObjectId) {
		_checkPointBlueStoneCount = blueStoneCount;
		_checkPointMedallionCount = medallionCount;
		_reachedCheckPoint = true;
	}
	

	/// <summary>
	/// Order matters: SetLevelStatistics reads passedTime before _gameIsEnding is set, otherwise
	/// passedTime would return the still-unset levelCompleteTime.
	/// </summary>
	void DisableControl() {
		SetLevelStatistics();
		SaveAll();
		_gameIsEnding = true;
		if (OnGetObjectivesResults != null) {
			OnGetObjectivesResults();
		}
	}
	
	
	/// <summary>
	/// The coroutine is started by its name, so StopCoroutine with the same string can stop it.
	/// </summary>
	void EndOfLevel() {
		if (OnCallStarPanel != null) {
			OnCallStarPanel(_waitForObjectivePanel, _waitNextStarAnimation);
		}
		StartCoroutine("CallPanelMessages");
	}


	void PreShowAdMobIntersitital() {
		_isShowingAdMobInterstitial = true;
	}


	/// <summary>
	/// Delays the rollback by _waitTimeBeforeReset seconds of scaled time.
	/// </summary>
	IEnumerator Reset() {
		yield return new WaitForSeconds(_waitTimeBeforeReset);
		SoftReset();
	}


	/// <summary>
	/// Also subscribed directly, with no delay, to the self-eliminate event.
	/// </summary>
	void SoftReset() {

		if (OnResetCharacter != null) {
			OnResetCharacter();
		}


		_isShowingAdMobInterstitial = false;
		blueStoneCount = _checkPointBlueStoneCount;
		medallionCount = _checkPointMedallionCount;
		
		if (!_reachedCheckPoint) {
			_levelStartTime = Time.time;
		}
	}


	/// <summary>
	/// Expects a scene name of the form Level_N: "Level_12" splits into "Level" and "12" and
	/// returns 12; a name without an underscore throws IndexOutOfRangeException, and a non-numeric
	/// second part throws FormatException.
	/// </summary>
	int GetLevelId(string levelName) {
		char[] splitChar = {'_'};
		string[] levelWords = levelName.Split(splitChar);
		return int.Parse(levelWords[1]);
	}
		

	public void LoadNextLevel() {
		InGameButtonClicks.Instance.PlayButtonSfx();
		// Time scale is restored first because a paused game sits at 0, and the WaitForSeconds in
		// LoadLevelCoroutine would otherwise never elapse.
		Time.timeScale = 1f;
		hasSelectedMenuAction = true;
		
		
		if (OnLoadLevel != null) {
			OnLoadLevel();
		}

		if (OnLoadNextLevel != null) {
			OnLoadNextLevel();
		}

		int id = levelId + 1;
		string nextLevelName = "Level_" + id.ToString();
		string checkForEndOfGame = "TheEnd";


		PlayerPrefs.SetInt("TutorialViewCount", 2);

		
		// With 40 levels, finishing level 39 loads Level_40, while finishing level 40 loads the
		// TheEnd scene.
		string nextLevel = levelId < _totalLevelCount ? nextLevelName : checkForEndOfGame;
		StartCoroutine(LoadLevelCoroutine(nextLevel));
	}
	

	public void RestartLevel() {
		// Leaving mid-level still records this run's action totals; after the end SaveAll has
		// already written them.
		if (!_gameIsEnding) {
        	SaveInGameData();
		}
		InGameButtonClicks.Instance.PlayButtonSfx();
		Time.timeScale = 1f;
		hasSelectedMenuAction = true;
		if (OnLoadLevel != null) {
			OnLoadLevel();
		}
		StartCoroutine(LoadLevelCoroutine(levelName)); 
	}
	
	
	public void LoadMainMenu() {
		if (!_gameIsEnding) {
        	SaveInGameData();
		}
		InGameButtonClicks.Instance.PlayButtonSfx();
		Time.timeScale = 1f;
		hasSelectedMenuAction = true;
		

		if (OnLoadLevel != null) {
			OnLoadLevel();
		}
		string mainMenuLevelName = "MainMenu";
		StartCoroutine(LoadLevelCoroutine(mainMenuLevelName));
	}


	/// <summary>
	/// Marks loading again, so Update ignores input even when the call came from a GUI button, then
	/// waits one second of scaled time before loading the scene.
	/// </summary>
	IEnumerator LoadLevelCoroutine(string levelName) {
		_levelIsLoading = true;
		yield return new WaitForSeconds(1.0f);
        Application.LoadLevel(levelName);
    }

	
	void SetLevelStatistics() {
		reachFinish = true;
		
		//Get time spent to finish level
		levelCompleteTime = passedTime;
		
		//Check for Perfect Finish. Did the player have died during the level, if so, then it cannot count because perfect finish cannot be done
		didPerfectFinish = !_isPlayerDead ? true : false;
		
		//Check if player stopped or not
		hasStopped = stopCount > 0 ? true : false;
	}


	void SaveAll() {
		
		//Save new high score if it is greater than saved high score
        if (blueStoneCount > thisLevelSavedBlueStoneCount) {
			// A new best is capped at the level's objective total from the XML data, and the
			// capped value is written back to blueStoneCount, which UnlockNewItem reads later.
			int objectiveCount = LoadObjectiveXMLData.LoadFromXml(levelName, "blueStone");
			blueStoneCount = Mathf.Min(blueStoneCount, objectiveCount);
            PlayerPrefs.SetInt(levelName + "_BlueStoneCount", blueStoneCount);

        }
        
        if (medallionCount > thisLevelSavedMedallionCount) {
            PlayerPrefs.SetInt(levelName + "_MedallionCount", medallionCount);
        }


		SaveInGameData();
        
		
		if (!_isPlayerDead) {
        	// The lifetime perfect-finish count is bumped only for a run without a death;
        	// currentTotalPerfectFinish keeps the value read in Awake.
        	PlayerPrefs.SetInt("TotalPerfectFinish", perfectFinishTotal + 1);
		}
	
		
		//Unlock next level
		int nextLevelId = levelId + 1;
		string nextLevelName = "Level_" + nextLevelId.ToString();
		// Finishing level 7 sets Level_8_Unlock to 1; finishing level 40 unlocks nothing further.
		if (nextLevelId <= 40) {
			PlayerPrefs.SetInt(nextLevelName + "_Unlock", 1);
		}
	}
	

	/// <summary>
	/// Each lifetime total is the value read in Awake plus this run's count, so saving twice in one
	/// level writes the same sums instead of adding again; a zero count leaves its key untouched.
	/// </summary>
	void SaveInGameData() {
		if (stopCount > 0) {
        	PlayerPrefs.SetInt("TotalStopCount", stopCountTotal + stopCount);
		}

		if (rollCount > 0) {
			PlayerPrefs.SetInt("TotalRollCount", rollCountTotal + rollCount);
		}
	
		if (doubeJumpCount > 0) {
        	PlayerPrefs.SetInt("TotalDoubleJumpCount", doubleJumpCountTotal + doubeJumpCount);
		}
		
		if (glideTime > 0) {
        	// Both parts are floored separately: 12 stored seconds plus 3.8 glided seconds gives
        	// 15.
        	PlayerPrefs.SetInt("TotalGlideTime", Mathf.FloorToInt(glideTimeTotal) + Mathf.FloorToInt(glideTime));
		}
	}
	

	/// <summary>
	/// Ignored until the opening wipe has finished, so neither the timer nor OnStartToRun can start
	/// early.
	/// </summary>
	public void LevelStarted() {
		if (_wipeFinished) {
			levelHasStarted = true;

			if (OnStartToRun != null) {
				OnStartToRun();
			}
			_levelStartTime = Time.time;
		}
	}
	

	void WipeAnimationFinish() {
		_wipeFinished = true;
	}
	

#region CALL IN GAME GUI PANELS
	/// <summary>
	/// Timeline after the end: the objective panel after _waitForObjectivePanel (2 s by default),
	/// then, after _waitForButtonsPanel plus starAnimationsDuration, the unlock check and the
	/// buttons panel.
	/// </summary>
	IEnumerator CallPanelMessages() {
		yield return new WaitForSeconds(_waitForObjectivePanel);

		if (OnCallObjectivePanel != null) {
			OnCallObjectivePanel();
		}

		yield return new WaitForSeconds(_waitForButtonsPanel + starAnimationsDuration);
		UnlockNewItem();
		if (OnCallButtonsPanel != null) {
			OnCallButtonsPanel();
		}

	}


	/// <summary>
	/// Gives at most two unlock rolls per collectible type. With a threshold of 10 and a target of
	/// 7, a gain of 20 gives 20 - 7 = 13 ≥ 10, so two rolls; a gain of 8 gives one and a gain of 5
	/// gives none. A score below the previous best makes the gain negative and gives none.
	/// </summary>
	void UnlockNewItem() {
		int blueStoneGained = blueStoneCount - thisLevelSavedBlueStoneCount;
		int blueStoneNeededPerRoll = GetSaveData.imageThreshold;
		int medallionGained = medallionCount - thisLevelSavedMedallionCount;
		int medallionNeededPerRoll = GetSaveData.audioThreshold;

		int blueStoneRollsGained = 0;
		int medallionRollGained = 0;


		//Set Blue Stone Rolls
		if ((blueStoneGained - _targetBlueStoneToUnlockItem) >= blueStoneNeededPerRoll) {
			blueStoneRollsGained += 2;
		} else {
			if (blueStoneGained >= _targetBlueStoneToUnlockItem) {
				blueStoneRollsGained += 1;
			}
		}


		//Set Medallion Rolls
		if ((medallionGained - _targetMedallionToUnlockItem) >= medallionNeededPerRoll) {
			medallionRollGained += 2;
		} else {
			if (medallionGained >= _targetMedallionToUnlockItem) {
				medallionRollGained += 1;
			}
		}


		if (blueStoneRollsGained > 0 || medallionRollGained > 0) {
			if (OnCallNewItemPanel != null) {
				OnCallNewItemPanel();
			}
		}

		//Save Total Roll Gained
		int savedImageUnlockCount = PlayerPrefs.GetInt("SavedUnlockedImageItem", 0);
		int savedAudioUnlockCount = PlayerPrefs.GetInt("SavedUnlockedAudioItem", 0);
		PlayerPrefs.SetInt("SavedUnlockedImageItem", savedImageUnlockCount + blueStoneRollsGained);
		PlayerPrefs.SetInt("SavedUnlockedAudioItem", savedAudioUnlockCount + medallionRollGained);
	}
#endregion
}
