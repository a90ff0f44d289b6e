/*
 * Tracks game achievements in PlayerPrefs and reports them to Google Play Games. Achievement reads
 * its completion, reported and count state from PlayerPrefs keys built from its id.
 * AchievementManager builds a fixed, index-addressed list in Awake and subscribes to gameplay and
 * GPGManager events in OnEnable. It routes every state change through AchievementState, which
 * writes PlayerPrefs and then reports through ReportAchievment and SendReport when the player is
 * signed in. Start resends unlocks that are completed but not marked reported, and the GPG
 * callbacks record whether each unlock reached the service.
 */
using UnityEngine;
using System.Collections.Generic;

public class Achievement
{
	public enum AchievementType{
		Bool ,	Percentage
	}

	/// <summary>
	/// Percentage achievements use threshold both as the denominator of percentage and as the count
	/// at which AchievementState marks them complete.
	/// </summary>
	public Achievement (string refName, string id, AchievementType type, int threshold){
		this.refName = refName;
		this.id = id;
		this.type = type;
		this.threshold = threshold;
	}

	/// <summary>
	/// Leaves threshold at its default of 0 and sets the type to Bool.
	/// </summary>
	public Achievement (string refName, string id, AchievementType type){
		this.refName = refName;
		this.id = id;
		this.type = AchievementType.Bool;
	}

	public string refName {get; set;}
	public string id {get; set;}
	
	public bool hasComplete{
		get
		{
			// A value of 1 under "Achievement_<id>_HasComplete" means done; a missing key reads as
			// 0. Only AchievementState writes this key.
			int state = PlayerPrefs.GetInt ("Achievement_"+id.ToString ()+"_HasComplete" , 0);
			return (state ==1) ? true : false;
		}
	}

	public bool hasReported{
		get
		{
			// Written by SaveTheReportData from the GPG callbacks: 1 after a successful unlock, 0
			// after a failed one.
			int state = PlayerPrefs.GetInt("Achievement_"+id.ToString ()+"_HasReported" , 0);
			return (state ==1) ? true : false;
		}
	}
	
	public AchievementType type {get; set;}
	public int threshold {get; set;}
	
	public int count{
		// Accumulated progress, written only by the Percentage branch of AchievementState.
		get { return PlayerPrefs.GetInt ("Achievement_"+id.ToString ()+"_Count" , 0);}
	}

	public int percentage {
		get {
			int percent = 0;
			if (type == AchievementType.Percentage) {
				// Example: count 150 and threshold 400 give 37.5, floored to 37. The clamp caps
				// counts past the threshold at 100, and Bool achievements always return 0.
				percent = Mathf.FloorToInt((float)count / threshold * 100f);
				percent = Mathf.Clamp(percent,0,100);
			} 
			return percent;
		}
	}
}

public class AchievementManager : MonoBehaviour {
	
	/// <summary>
	/// Streak state for CollectBlueStone, which counts consecutive bluestones collected close
	/// together in time.
	/// </summary>
	float _lastTimeCollectedBlueStone;
	float _currentTime;
	int _blueStoneCount;
	bool _startToCollect = false;
	
	/// <summary>
	/// Other methods address entries by fixed index (0 to 18), so insertion positions here must
	/// match the indices used in EndOfLevel, CollectBlueStone, GetAchievementStates, CheckAndSave
	/// and ReadCredits.
	/// </summary>
	List<Achievement> _achievementList = new List<Achievement> ();
	/// <summary>
	/// Maximum gap in seconds between two bluestones for a streak to continue.
	/// </summary>
	float _timeThreshold = 0.5f;

	void Awake(){
		// World 1 Achievements
		_achievementList.Insert  ( 0 , new Achievement ("completeWorld_1"     , "YOUR_ACHIEVEMENT_ID_COMPLETE_WORLD_1" , Achievement.AchievementType.Bool			)   );
		
		// World 2 Achievements
		_achievementList.Insert  ( 1 , new Achievement ("completeWorld_2"     , "YOUR_ACHIEVEMENT_ID_COMPLETE_WORLD_2" , Achievement.AchievementType.Bool		 	)	);

		// World 3 Achievements
		_achievementList.Insert  ( 2 , new Achievement ("completeWorld_3"     , "YOUR_ACHIEVEMENT_ID_COMPLETE_WORLD_3" , Achievement.AchievementType.Bool			)	);

		// World 4 Achievements
		_achievementList.Insert  ( 3 , new Achievement ("completeWorld_4"     , "YOUR_ACHIEVEMENT_ID_COMPLETE_WORLD_4" , Achievement.AchievementType.Bool			)	);

		// 3 Star Bosses Achievements
		_achievementList.Insert  ( 4 , new Achievement ("get_3_Star_BossLevel_1" , "YOUR_ACHIEVEMENT_ID_3_STAR_BOSS_1"    , Achievement.AchievementType.Bool			)	);
		
		_achievementList.Insert  ( 5 , new Achievement ("get_3_Star_BossLevel_2" , "YOUR_ACHIEVEMENT_ID_3_STAR_BOSS_2"    , Achievement.AchievementType.Bool			)	);
		
		_achievementList.Insert  ( 6 , new Achievement ("get_3_Star_BossLevel_3" , "YOUR_ACHIEVEMENT_ID_3_STAR_BOSS_3"    , Achievement.AchievementType.Bool			)	);
		
		_achievementList.Insert  ( 7 , new Achievement ("get_3_Star_BossLevel_4" , "YOUR_ACHIEVEMENT_ID_3_STAR_BOSS_4"    , Achievement.AchievementType.Bool			)	);

		// Unlock All Images
		_achievementList.Insert  ( 8 , new Achievement ("unlockAllimages"         , "YOUR_ACHIEVEMENT_ID_UNLOCK_ALL_IMAGES"       , Achievement.AchievementType.Percentage , GetSaveData.maxBlueStoneCount	)	);

		// Unlock All Audios
		_achievementList.Insert  ( 9 , new Achievement ("unlockAllAudios"        , "YOUR_ACHIEVEMENT_ID_UNLOCK_ALL_AUDIOS"       , Achievement.AchievementType.Percentage , GetSaveData.maxMedallionCount	)	);

		// Without dying X times
		_achievementList.Insert  ( 10 , new Achievement ("withoutDying_X_Times"   , "YOUR_ACHIEVEMENT_ID_WITHOUT_DYING"       , Achievement.AchievementType.Percentage , 30		)	);

		// Halt X Times
		_achievementList.Insert  ( 11 , new Achievement ("halt_X_Times"           , "YOUR_ACHIEVEMENT_ID_HALT"       , Achievement.AchievementType.Percentage , 400		)	);

		// Double Jump X Times
		_achievementList.Insert  ( 12 , new Achievement ("doublejump_X_Times"     , "YOUR_ACHIEVEMENT_ID_DOUBLE_JUMP"       , Achievement.AchievementType.Percentage , 750	)	);

		// Glide X Min Total
		_achievementList.Insert  ( 13 , new Achievement ("glide_X_MinTotal"       , "YOUR_ACHIEVEMENT_ID_GLIDE"       , Achievement.AchievementType.Percentage , 600		)	);

		// Roll X Times
		_achievementList.Insert  ( 14 , new Achievement ("roll_X_Times"           , "YOUR_ACHIEVEMENT_ID_ROLL"       , Achievement.AchievementType.Percentage , 100		)	);

		// Collect X Bluestones In A Row
		_achievementList.Insert  ( 15 , new Achievement ("collect_x_Bluestone_InARow_1"     , "YOUR_ACHIEVEMENT_ID_BLUESTONE_ROW_1"       , Achievement.AchievementType.Bool	, 30		)	);
		
		// The thresholds 30, 60 and 120 on these Bool entries are compared only against the streak
		// length in CollectBlueStone.
		_achievementList.Insert  ( 16 , new Achievement ("collect_x_Bluestone_InARow_2"     , "YOUR_ACHIEVEMENT_ID_BLUESTONE_ROW_2"       , Achievement.AchievementType.Bool	, 60		)	);
		
		_achievementList.Insert  ( 17 , new Achievement ("collect_x_Bluestone_InARow_3"     , "YOUR_ACHIEVEMENT_ID_BLUESTONE_ROW_3"       , Achievement.AchievementType.Bool	, 120		)	);

		// Read the info button
		_achievementList.Insert  ( 18 , new Achievement ("readInfo"     		  , "YOUR_ACHIEVEMENT_ID_READ_INFO"       , Achievement.AchievementType.Bool		)	);
		
	}

	void OnEnable(){
		// Gameplay events are subscribed only outside MainMenu, and the credits event only inside
		// it. OnDisable repeats the same check, so handlers are removed correctly only if the
		// loaded level name is unchanged between enable and disable.
		if (Application.loadedLevelName != "MainMenu") {
			EndOfLevelTrigger.OnEndOfLevel += EndOfLevel;
			BlueStoneCollect.OnCollectedBlueStone += CollectBlueStone;
			GameManager.OnLoadLevel += LoadLevel;
				} else {
			CreditsTextScroll.OnReadCredits += ReadCredits;
				}
		// GPG result callbacks are subscribed in every scene.
		GPGManager.unlockAchievementFailedEvent += UnlockAchievementFailed;
		GPGManager.unlockAchievementSucceededEvent += UnlockAchievementFinished;
		GPGManager.incrementAchievementFailedEvent += IncrementAchievementFailedEvent;
		GPGManager.incrementAchievementSucceededEvent += IncrementAchievementSucceededEvent;

	}

	void OnDisable(){
		if (Application.loadedLevelName != "MainMenu") {
			EndOfLevelTrigger.OnEndOfLevel -= EndOfLevel;
			BlueStoneCollect.OnCollectedBlueStone -= CollectBlueStone;
			GameManager.OnLoadLevel -= LoadLevel;
			} else {
			CreditsTextScroll.OnReadCredits -= ReadCredits;
			}
		GPGManager.unlockAchievementFailedEvent -= UnlockAchievementFailed;
		GPGManager.unlockAchievementSucceededEvent -= UnlockAchievementFinished;
		GPGManager.incrementAchievementFailedEvent -= IncrementAchievementFailedEvent;
		GPGManager.incrementAchievementSucceededEvent -= IncrementAchievementSucceededEvent;
	}

	void Start () {
		// Resends any unlock that completed locally but was never confirmed, for example while
		// signed out or after a failed call. Percentage entries here get 100 as their increment.
		foreach (Achievement achievement in _achievementList) {
			if ( achievement.hasComplete && !achievement.hasReported){
				ReportAchievment(achievement , 100);
			}
		}

		if (Application.loadedLevelName != "MainMenu") {
			// Polls after 0.1 s and then every second. Because the method is invoked by its name
			// string, renaming GetAchievementStates silently stops polling.
			InvokeRepeating ("GetAchievementStates" , 0.1f , 1.0f);
		}
	}

	/// <summary>
	/// Flushes this level's action counts through CheckAndSave first. Only level ids 10, 20, 30 and
	/// 40 grant a world completion, plus the matching boss achievement when LevelStar returns 3.
	/// </summary>
	void EndOfLevel(){
		CheckAndSave ();
		switch (GameManager.Instance.levelId) {
		case 10:
			AchievementState(_achievementList[0]);
			if (GetSaveData.LevelStar (GameManager.Instance.levelName) == 3){
				AchievementState(_achievementList[4]);
			}
			break;
		case 20:
			AchievementState(_achievementList[1]);
			if (GetSaveData.LevelStar (GameManager.Instance.levelName) == 3){
				AchievementState(_achievementList[5]);
			}
			break;
		case 30:
			AchievementState(_achievementList[2]);
			if (GetSaveData.LevelStar (GameManager.Instance.levelName) == 3){
				AchievementState(_achievementList[6]);
			}
			break;
		case 40:
			AchievementState(_achievementList[3]);
			if (GetSaveData.LevelStar (GameManager.Instance.levelName) == 3){
				AchievementState(_achievementList[7]);
			}
			break;
		}

		// Each increment is the running total minus the saved count for this level. For example,
		// 57 bluestones against 50 saved adds 7.
		AchievementState(_achievementList[8],GameManager.Instance.blueStoneCount - GameManager.Instance.thisLevelSavedBlueStoneCount);
		AchievementState(_achievementList[9],GameManager.Instance.medallionCount - GameManager.Instance.thisLevelSavedMedallionCount);
		AchievementState(_achievementList[10],GameManager.Instance.perfectFinishTotal - GameManager.Instance.currentTotalPerfectFinish);
	}

	void LoadLevel(){
		CheckAndSave ();
	}

	/// <summary>
	/// The first non-triple stone starts a streak at 1, and each later one within _timeThreshold
	/// adds 1. A slower stone resets the count to 0 without counting itself, so the next stone
	/// starts over at 1. Triple collects skip counting but still run the threshold checks.
	/// </summary>
	void CollectBlueStone (bool trippleCollect){

		if (!trippleCollect) {

			if (!_startToCollect) {
				_startToCollect = true;
				_blueStoneCount++;
				_lastTimeCollectedBlueStone = Time.time;
			} else if (Time.time - _lastTimeCollectedBlueStone < _timeThreshold) {
				_blueStoneCount++;
				_lastTimeCollectedBlueStone = Time.time;
			} else {
				_blueStoneCount = 0;
				_startToCollect = false;
			}
		}

		// The comparison is strict, so tier 1 needs 31 stones. The else-if grants at most one tier
		// per call, and higher tiers become reachable only once the lower ones are complete.
		if (_blueStoneCount > _achievementList [15].threshold && !_achievementList [15].hasComplete) {
			AchievementState(_achievementList [15] , _achievementList [15].threshold);
		} else if ( _blueStoneCount > _achievementList[16].threshold && !_achievementList[16].hasComplete){
			AchievementState(_achievementList[16] , _achievementList [16].threshold);
		} else if (_blueStoneCount > _achievementList[17].threshold && !_achievementList[17].hasComplete){
			AchievementState(_achievementList[17] , _achievementList [17].threshold);
		}
	}

	void ReadCredits(){
		AchievementState (_achievementList [18]);
	}

	/// <summary>
	/// Stores 0, so Start retries this unlock on the next scene load.
	/// </summary>
	void UnlockAchievementFailed(string id , string error){
		SaveTheReportData (id, 0);
	}

	void UnlockAchievementFinished(string id , bool success){
		SaveTheReportData (id , 1);
	}

	void IncrementAchievementFailedEvent(string achievementId, string error){

	}

	/// <summary>
	/// After a successful increment, an explicit unlock is also sent when the local record is
	/// complete. Entries are matched on id.
	/// </summary>
	void IncrementAchievementSucceededEvent(string achievementId, bool newlyUnlocked){
		if (_achievementList.Find (a => a.id == achievementId).hasComplete)
			PlayGameServices.unlockAchievement (achievementId , true);
	}

	/// <summary>
	/// Both branches skip completed achievements, so later calls do nothing. Bool entries ignore
	/// increment. Percentage entries add it to the stored count and complete once the count reaches
	/// threshold, for example 390 + 15 = 405 &gt;= 400.
	/// </summary>
	void AchievementState(Achievement achievement , int increment = 0){
		if (achievement.type == Achievement.AchievementType.Bool && !achievement.hasComplete) {				// For Boolean Achievements
			string saveKey = "Achievement_" + achievement.id + "_HasComplete";
			PlayerPrefs.SetInt (saveKey, 1);
			ReportAchievment (achievement);
		} else if (achievement.type == Achievement.AchievementType.Percentage && !achievement.hasComplete) {		// for Percentage Achievements
			string saveKey = "Achievement_" + achievement.id + "_Count";
			PlayerPrefs.SetInt (saveKey , achievement.count + increment);
			// count reads PlayerPrefs again, so it sees the value just written.
			if (achievement.count >= achievement.threshold) {
				saveKey = "Achievement_" + achievement.id + "_HasComplete";
				PlayerPrefs.SetInt (saveKey , 1);
			}
			ReportAchievment (achievement , increment);
		}
	}

	void ReportAchievment(Achievement achievement , int increment = 0){
		// When signed out nothing is sent. Local state is kept, but only Bool-style entries with
		// HasComplete set and HasReported unset are resent later.
		if (PlayGameServices.isSignedIn ()) {
			SendReport (achievement , increment);
			}
	}

	void SendReport(Achievement achievement , int increment = 0){
		if (achievement.type == Achievement.AchievementType.Bool) {														// Boolean achievements
			PlayGameServices.unlockAchievement (achievement.id , true);
		} else if (achievement.type == Achievement.AchievementType.Percentage && increment>0) {			// Percentage achievements
			PlayGameServices.incrementAchievement (achievement.id, increment);
		}
	}

	void GetAchievementStates(){
		if (!_achievementList[11].hasComplete) {
			// Adds the stored total to the current level's count. Once the sum reaches the
			// threshold, the whole sum is passed as the increment; for example, 380 + 25 = 405
			// passes 405.
			int halt = GameManager.Instance.stopCountTotal + GameManager.Instance.stopCount;

			if (halt >= _achievementList[11].threshold) {
				AchievementState(_achievementList[11] , halt);
			}
		}

		if (!_achievementList[12].hasComplete){
			int doubbleJump = GameManager.Instance.doubleJumpCountTotal + GameManager.Instance.doubeJumpCount;

			if (doubbleJump >= _achievementList[12].threshold){
				AchievementState (_achievementList[12] , doubbleJump);
			}
		}

		if (!_achievementList[13].hasComplete){
			// Glide time is floored to a whole number before it is compared with the threshold of
			// 600.
			int glide = Mathf.FloorToInt(GameManager.Instance.glideTimeTotal + GameManager.Instance.glideTime);

			if (glide >= _achievementList[13].threshold){
				AchievementState (_achievementList[13] , glide);
			}
		}

		if (!_achievementList[14].hasComplete){
			int roll = GameManager.Instance.rollCountTotal + GameManager.Instance.rollCount;

			if (roll >= _achievementList[14].threshold){
				AchievementState (_achievementList[14] , roll);
			}
		}
	}

	/// <summary>
	/// Adds the current level's raw action counts to stored progress. It runs at level end and when
	/// a level loads.
	/// </summary>
	void CheckAndSave(){

		AchievementState (_achievementList [11] , GameManager.Instance.stopCount);
		AchievementState (_achievementList [12] , GameManager.Instance.doubeJumpCount);
		AchievementState (_achievementList [13] , Mathf.FloorToInt (GameManager.Instance.glideTime));
		AchievementState (_achievementList [14] , GameManager.Instance.rollCount);

	}

	void SaveTheReportData (string achievementId , int state){
		// This is the key that hasReported reads and that Start checks before resending.
		string saveKey = "Achievement_" + achievementId + "_HasReported";
		PlayerPrefs.SetInt (saveKey , state);
	}

}
