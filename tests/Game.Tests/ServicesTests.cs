/*
 * Drives single game services through levels loaded by the host: save data, the audio manager,
 * quality settings, achievements, ad flows, analytics, input mapping and the debug overlays. Level
 * loads a Level_N scene, with optional start-up scripts created before it, and stores the tagged
 * player in the shared field. Touch then moves that player onto a course trigger and runs time, so
 * Level must be called before Touch in each test. Other tests create a single script with Kit.Obj,
 * or start from the menu or the PreLoading scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

public class ServicesTests : GameTest
{
	/// <summary>
	/// A five-second clip, so sounds started from it end after 5.1 seconds of running.
	/// </summary>
	static readonly AudioClip Clip = new AudioClip { name = "clip", length = 5f };
	GameObject player;

	// The host's Level_N, entered as from the menu (which writes MaxBlueStoneCount); the start-up's scripts asked
	// for (AdInitManager) run first, as in PreLoading.
	void Level(int id, params Type[] startUp)
	{
		// The default of 60 is written only when the key is missing, so a test's own value
		// survives, such as the 25 in the counts test.
		if (!PlayerPrefs.HasKey("MaxBlueStoneCount")) PlayerPrefs.SetInt("MaxBlueStoneCount", 60);
		// Each script asked for is created under its type name before the scene loads.
		foreach (Type t in startUp) Kit.Obj(t.Name, null, t);
		Engine.LoadScene("Level_" + id);
		Engine.Run(0.1f);
		// Set here and read by Touch and the tests. It stays from the last level loaded.
		player = GameObject.FindGameObjectWithTag("Player");
	}

	// The player is put into the trigger at x (the pit's death zone, the control lock, the end of the level).
	void Touch(float x, float wait)
	{
		// Trigger positions below x 100 are placed at y -15 and all others at y 1. The analytics
		// test finds the death at (Pit, -15, 0), so Pit falls in the first group.
		player.transform.position = new Vector3(x, x < 100f ? -15f : 1f, 0);
		Engine.Run(wait);
	}

	/// <summary>
	/// The middle of the pit's span, where a player placed below the ground dies.
	/// </summary>
	const float Pit = (Scenes.Course.PitStart + Scenes.Course.PitEnd) / 2f;

	[Fact]
	public void J30_SavedProgressIsReadBack()
	{
		foreach (string k in new[] { "Level_1_Objective_1", "Level_1_Objective_2", "Level_1_Objective_3", "Level_12_Objective_2", "Level_40_Objective_3" })
			PlayerPrefs.SetInt(k + "_Success", 1);
		PlayerPrefs.SetInt("Level_1_BlueStoneCount", 20);
		PlayerPrefs.SetInt("Level_40_BlueStoneCount", 15);
		PlayerPrefs.SetInt("Level_2_MedallionCount", 3);
		PlayerPrefs.SetInt("TotalPerfectFinish", 2);
		PlayerPrefs.SetInt("TotalDoubleJumpCount", 7);
		PlayerPrefs.SetInt("MaxBlueStoneCount", 57);
		PlayerPrefs.SetInt("HasUnlockedAdFreeMode", 1);
		// GetSaveData is read once the object exists, so its static totals are checked right
		// after. Stars: level 1 gives 3, level 12 gives 1 (world 2) and level 40 gives 1 (world
		// 4), for 5 in all. Blue stones: 20 + 15 = 35.
		Kit.Obj("SaveData", null, typeof(GetSaveData));
		Assert.Equal(new[] { 5, 3, 1, 0, 1, 3 }, new[] { GetSaveData.totalStar, GetSaveData.world_1_TotalStar, GetSaveData.world_2_TotalStar, GetSaveData.world_3_TotalStar, GetSaveData.world_4_TotalStar, GetSaveData.LevelStar("Level_1") });
		Assert.Equal(new[] { 35, 3, 2, 5, 7 }, new[] { GetSaveData.totalBlueStone, GetSaveData.totalMedallion, GetSaveData.TotalPerfectFinish, GetSaveData.imageThreshold, GetSaveData.totalDoubleJumpCountOnLevelStart });
		Assert.True(GetSaveData.adFreeModeUnlocked);
	}

	[Fact]
	public void J31_MusicSoundsCrossfadePauseAndResume()
	{
		Level(5);
		AudioManager audio = AudioManager.Instance;
		AudioSource music = GameObject.FindGameObjectWithTag("MusicTransform").GetComponentInChildren<AudioSource>();
		Assert.True(music.isPlaying && music.loop);
		AudioSource sfx = audio.PlaySFX(Clip, SoundType.SFX, 1f);
		AudioSource loop = audio.PlaySFX3d(Clip, player.transform, 0.5f);
		Assert.True(sfx.isPlaying && loop.isPlaying && loop.loop);
		Assert.Equal(player.transform, loop.transform.parent);
		// After a pause and an unpause, the looping 3D sound and the music resume, while the
		// one-shot sfx does not.
		audio.PauseSFX();
		audio.PauseMusic();
		Assert.False(sfx.isPlaying || loop.isPlaying || music.isPlaying);
		audio.UnPauseSFX();
		audio.UnPauseMusic();
		Assert.True(loop.isPlaying && music.isPlaying);
		Assert.False(sfx.isPlaying);
		// The over-music starts, and the crossfade of 1 second silences the first music. After 1.1
		// seconds the new source sits near full volume.
		AudioSource over = audio.PlayMusic(Clip, SoundType.MusicOver, 1f);
		audio.CrossFade(true, true, 1f);
		Engine.Run(1.1f);
		Assert.False(music.isPlaying);
		Assert.True(over.isPlaying);
		Assert.InRange(over.volume, 0.95f, 1.05f);
	}

	[Fact]
	public void J31_AtMost13SfxPlayAtOnce()
	{
		Level(5);
		// Of 15 requests, only 13 play. After 5.1 seconds the 5-second clips have ended, and a new
		// sfx plays again.
		AudioSource[] s = Enumerable.Range(0, 15).Select(i => AudioManager.Instance.PlaySFX(Clip, SoundType.SFX, 1f)).ToArray();
		Assert.Equal(13, s.Count(a => a.isPlaying));
		Engine.Run(5.1f);
		Assert.True(AudioManager.Instance.PlaySFX(Clip, SoundType.SFX, 1f).isPlaying);
	}

	[Fact]
	public void J31_SavedMutesKeepMusicAndSfxOff()
	{
		PlayerPrefs.SetInt("MuteMusic", 1);
		PlayerPrefs.SetInt("MuteSfx", 1);
		Level(5);
		Assert.False(GameObject.FindGameObjectWithTag("MusicTransform").GetComponentInChildren<AudioSource>().isPlaying);
		Assert.False(AudioManager.Instance.PlaySFX(Clip, SoundType.SFX, 1f).isPlaying);
	}

	// The quality table: quality level and frame rate by cores and screen width; fire effects lowered on small single-core devices.
	[Theory]
	[InlineData(1, 640, 2, 30, 5)]
	[InlineData(1, 800, 1, 60, 1000)]
	[InlineData(1, 1150, 0, 60, 1000)]
	[InlineData(2, 999, 1, 60, 1000)]
	[InlineData(4, 1000, 0, 60, 1000)]
	public void J32_QualityAndFrameRateFromCoresAndWidth(int cores, int width, int quality, int fps, int particles)
	{
		// With 1 core and a width of 640, the quality is 2 at 30 fps and the fire effects drop to
		// 5 and 10 particles. The other rows keep 1000.
		Engine.ProcessorCount = cores;
		Engine.ScreenWidth = width;
		PlayerPrefs.SetInt("Level_5_Unlock", 1);
		// Adds one FireBall and one FireFall to the loaded level. Add is reset in finally so later
		// levels load without them.
		LevelExtras.Add = n => { LevelExtras.FireBall(new Vector3(30f, 2f, 0f)); LevelExtras.FireFall(new Vector3(40f, 0f, 0f)); };
		try
		{
			Load();
			// The level is entered from the menu, and one more step lets the level's start-up
			// apply the settings before they are read.
			Tap("PlayButton", "World_1_Button", "LevelButton_5");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "Level_5", 3f));
		}
		finally { LevelExtras.Add = null; }
		Engine.Step();
		Assert.Equal(quality, QualitySettings.GetQualityLevel());
		Assert.Equal(fps, Application.targetFrameRate);
		Assert.Equal(particles, GameObject.Find("FireBall/_FireFX").GetComponent<ParticleSystem>().maxParticles);
		Assert.Equal(particles == 5 ? 10 : 1000, GameObject.Find("FireFall/_FireFX").GetComponent<ParticleSystem>().maxParticles);
	}

	[Fact]
	public void J33_BossLevelEndCompletesWorldAndBossAchievements()
	{
		PlayGameServices.authenticate();
		// All three objectives of boss level 10 are set, so reaching its end also earns the
		// three-star boss achievement.
		for (int k = 1; k < 4; k++) PlayerPrefs.SetInt("Level_10_Objective_" + k + "_Success", 1);
		Level(10);
		Touch(Scenes.Course.EndOfLevelX, 0.5f);
		Assert.Contains("YOUR_ACHIEVEMENT_ID_COMPLETE_WORLD_1", PlayGameServices.Unlocked);
		Assert.Contains("YOUR_ACHIEVEMENT_ID_3_STAR_BOSS_1", PlayGameServices.Unlocked);
		// Both flags are saved: the achievement is complete, and it was reported because the
		// player is signed in.
		Assert.Equal(1, PlayerPrefs.GetInt("Achievement_YOUR_ACHIEVEMENT_ID_COMPLETE_WORLD_1_HasComplete"));
		Assert.Equal(1, PlayerPrefs.GetInt("Achievement_YOUR_ACHIEVEMENT_ID_COMPLETE_WORLD_1_HasReported"));
	}

	// The move totals complete their achievement at the threshold, checked each second in a level.
	[Theory]
	[InlineData("TotalStopCount", 400, "HALT", true)]
	[InlineData("TotalStopCount", 399, "HALT", false)]
	[InlineData("TotalDoubleJumpCount", 750, "DOUBLE_JUMP", true)]
	[InlineData("TotalGlideTime", 600, "GLIDE", true)]
	[InlineData("TotalRollCount", 100, "ROLL", true)]
	public void J33_MoveTotalsCompleteAtTheirThreshold(string key, int total, string id, bool completes)
	{
		PlayGameServices.authenticate();
		PlayerPrefs.SetInt(key, total);
		Level(5);
		// 1.2 seconds covers one of the once-a-second checks. A stop total of 400 completes while
		// 399 does not.
		Engine.Run(1.2f);
		Assert.Equal(completes ? 1 : 0, PlayerPrefs.GetInt("Achievement_YOUR_ACHIEVEMENT_ID_" + id + "_HasComplete"));
		Assert.Equal(completes, PlayGameServices.Steps.ContainsKey("YOUR_ACHIEVEMENT_ID_" + id));
	}

	// Percentage achievements add up across levels: the stones of two levels reach the image threshold.
	[Fact]
	public void J33_CountsAddUpAcrossLevels()
	{
		PlayGameServices.authenticate();
		PlayerPrefs.SetInt("MaxBlueStoneCount", 25);
		for (int n = 5; n < 7; n++)
		{
			Level(n);
			// Each level ends with 15 stones against a maximum of 25. After level 5 the sum is 15
			// and not complete; after level 6 it is 30, which reaches 25 and completes.
			GameManager.Instance.blueStoneCount = 15;
			// The player crosses the control lock and then the end trigger.
			Touch(Scenes.Course.MuteControlX, 0.2f);
			Touch(Scenes.Course.EndOfLevelX, 0.2f);
			Assert.Equal(n - 5, PlayerPrefs.GetInt("Achievement_YOUR_ACHIEVEMENT_ID_UNLOCK_ALL_IMAGES_HasComplete"));
			Assert.Equal(n == 6, PlayGameServices.Unlocked.Contains("YOUR_ACHIEVEMENT_ID_UNLOCK_ALL_IMAGES"));   // unlocked at the services once complete
		}
		Assert.Equal(30, PlayerPrefs.GetInt("Achievement_YOUR_ACHIEVEMENT_ID_UNLOCK_ALL_IMAGES_Count"));
		Assert.Equal(30, PlayGameServices.Steps["YOUR_ACHIEVEMENT_ID_UNLOCK_ALL_IMAGES"]);
	}

	// The level end adds its new medallions (of 120) and a finish without a death (of 30), and reports the steps.
	[Theory]
	[InlineData("UNLOCK_ALL_AUDIOS", 117, false, 3)]
	[InlineData("WITHOUT_DYING", 29, false, 1)]
	[InlineData("WITHOUT_DYING", 29, true, 0)]
	public void J33_LevelEndAddsMedallionsAndFinishesWithoutDeath(string id, int before, bool dies, int steps)
	{
		string key = "Achievement_YOUR_ACHIEVEMENT_ID_" + id;
		PlayGameServices.authenticate();
		// Medallions: 117 + 3 = 120 completes. A finish without dying: 29 + 1 = 30 completes. A
		// death in the pit first adds nothing, so the count stays 29.
		PlayerPrefs.SetInt(key + "_Count", before);
		Level(5);
		if (dies) Touch(Pit, 2.2f);
		GameManager.Instance.medallionCount = 3;
		Touch(Scenes.Course.MuteControlX, 0.2f);
		Touch(Scenes.Course.EndOfLevelX, 0.2f);
		Assert.Equal(before + steps, PlayerPrefs.GetInt(key + "_Count"));
		Assert.Equal(steps > 0 ? 1 : 0, PlayerPrefs.GetInt(key + "_HasComplete"));
		Assert.Equal(steps, PlayGameServices.Steps.GetValueOrDefault("YOUR_ACHIEVEMENT_ID_" + id));
	}

	// A completed achievement that was not reported (signed out) is reported on the next start when signed in.
	[Fact]
	public void J33_CompletedButUnreportedIsReportedWhenSignedIn()
	{
		const string key = "Achievement_YOUR_ACHIEVEMENT_ID_READ_INFO_Has";
		PlayerPrefs.SetInt(key + "Complete", 1);
		Level(5);
		// Signed out, the complete flag is kept, but nothing reaches the services and Reported
		// stays 0.
		Assert.Empty(PlayGameServices.Unlocked);
		Assert.Equal(0, PlayerPrefs.GetInt(key + "Reported"));
		PlayGameServices.authenticate();
		// After signing in, the next level start reports the one pending achievement and marks it
		// reported.
		Level(6);
		Assert.Equal(new[] { "YOUR_ACHIEVEMENT_ID_READ_INFO" }, PlayGameServices.Unlocked);
		Assert.Equal(1, PlayerPrefs.GetInt(key + "Reported"));
	}

	// A later start plays one start-up video; with no Chartboost ad, the start-up cache is tried three times more, then AdMob's.
	[Fact]
	public void J34_StartUpAdOnASecondStart()
	{
		// This key marks a later start. noFill makes every interstitial cache fail.
		PlayerPrefs.SetInt("HasBeenPlayedBefore", 1);
		Chartboost.CBBinding.noFill = true;
		int failed = 0;
		// The failure event is static, so the counter is removed in finally and cannot count in
		// other tests.
		Action<string, Chartboost.CBManager.CBImpressionError> count = (location, error) => { if (location == "StartUp") failed++; };
		Chartboost.CBManager.didFailToLoadInterstitialEvent += count;
		try
		{
			Engine.LoadScene("PreLoading");
			// PreLoading must reach MainMenu within 10 seconds. The 3 seconds after that give the
			// retries time, for 4 failures: the first try and three retries.
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "MainMenu", 10f));
			Engine.Run(3f);
		}
		finally { Chartboost.CBManager.didFailToLoadInterstitialEvent -= count; }
		Assert.Equal(1, VungleAndroid.VideosPlayed);
		Assert.Equal(4, failed);
		Assert.True(AdMobAndroid.isInterstitalReady());
	}

	// Every death after the seventh shows the in-game interstitial; once shown, the count starts again.
	[Fact]
	public void J34_AdAfterSevenDeaths()
	{
		Level(5);
		// Each pit death waits 2.2 seconds. Seven deaths show no ad, the eighth shows the "InGame"
		// interstitial, and the ninth shows none because the count has restarted.
		for (int i = 0; i < 7; i++) Touch(Pit, 2.2f);
		Assert.Empty(Chartboost.CBBinding.Shown);
		Touch(Pit, 2.2f);
		Assert.Equal(new[] { "InGame" }, Chartboost.CBBinding.Shown);
		Touch(Pit, 2.2f);
		Assert.Single(Chartboost.CBBinding.Shown);
	}

	// With no Chartboost ad to cache, the in-game manager retries it three times, then falls back to AdMob.
	[Fact]
	public void J34_FailedCachesAreRetriedThenAdMobIsShown()
	{
		Chartboost.CBBinding.noFill = true;
		Level(5, typeof(AdInitManager));
		// The six seconds let the failed caches be retried. The restart then shows AdMob's
		// interstitial instead.
		Engine.Run(6f);
		GameManager.Instance.RestartLevel();
		Assert.Empty(Chartboost.CBBinding.Shown);
		Assert.Single(AdMobAndroid.Shown);
	}

	// Level exits show the interstitial, but not on the boss levels, whose Next shows a video.
	[Theory]
	[InlineData(5, "Restart", 1, 0)]
	[InlineData(10, "MainMenu", 0, 0)]
	[InlineData(10, "Next", 0, 1)]
	public void J34_LevelExitAdsAndBossVideo(int level, string exit, int interstitials, int videos)
	{
		Level(level, typeof(AdInitManager));
		GameManager gm = GameManager.Instance;
		// Level 5's restart shows one interstitial. Boss level 10 shows none on the way to the
		// menu, and plays a video on Next.
		if (exit == "Restart") gm.RestartLevel(); else if (exit == "Next") gm.LoadNextLevel(); else gm.LoadMainMenu();
		Assert.Equal(interstitials, Chartboost.CBBinding.Shown.Count);
		Assert.Equal(videos, VungleAndroid.VideosPlayed);
	}

	[Theory]
	[InlineData("PreLoading")]
	[InlineData("TheEnd")]
	public void J34_NoAdsWhenAdFree(string scene)
	{
		PlayerPrefs.SetInt("HasUnlockedAdFreeMode", 1);
		PlayerPrefs.SetInt("HasBeenPlayedBefore", 1);
		Engine.LoadScene(scene);
		// Twelve seconds let either scene run its ad steps, and ad-free mode must leave them all
		// unused.
		Engine.Run(12f);
		Assert.Empty(Chartboost.CBBinding.Shown);
		Assert.Equal(0, VungleAndroid.VideosPlayed);
		Assert.Null(GameObject.Find("TheEndShowAdManager"));
	}

	[Fact]
	public void J35_LevelAnalyticsAtTheirMoments()
	{
		Level(5);
		Touch(Pit, 2.2f);
		// The death event carries the position where the player died.
		Assert.Equal(new Vector3(Pit, -15, 0), GA_Design.Events.Single(e => e.name == "PlayerDead").position);
		GameManager.Instance.LoadMainMenu();
		// The level event's value is the time spent in the level: 0.1 seconds from Level plus 2.2
		// from Touch is 2.3, inside the 2.2 to 2.5 range.
		Assert.InRange(GA_Design.Events.Single(e => e.name == "Level_5").value.Value, 2.2f, 2.5f);
	}

	// Read as the player's scripts read it each frame, from the player's PlayerInput.
	[Fact]
	public void J36_InputMapping()
	{
		Kit.Obj("Player", null, typeof(PlayerInput));
		HostInput.Press("Jump"); HostInput.Press("Escape"); HostInput.Press("Joy A");
		Engine.Step();
		Assert.True(PlayerInput.JumpButtonDown() && PlayerInput.JumpButtonHold() && PlayerInput.EscapeButtonDown() && PlayerInput.JoyButtonDown("A"));
		// A Stop axis above zero counts as a press. Down holds only for the first read, so the
		// second read in the same frame is false.
		HostInput.SetAxis("Stop", 1f);
		Engine.Step();
		Assert.True(PlayerInput.StopButtonDown() && PlayerInput.StopButtonHold());
		Assert.False(PlayerInput.StopButtonDown());
		HostInput.SetAxis("Stop", 0f);
		Engine.Step();
		Assert.True(PlayerInput.StopButtonRelease());
		// After the axis is released, the Stop button itself also gives Down.
		HostInput.Press("Stop");
		Engine.Step();
		Assert.True(PlayerInput.StopButtonDown());
		// Roll is read the same way: through its axis once, then through its button.
		HostInput.SetAxis("Roll", 1f);
		Engine.Step();
		Assert.True(PlayerInput.RollButtonDown());
		Assert.False(PlayerInput.RollButtonDown());
		HostInput.SetAxis("Roll", 0f);
		HostInput.Press("Roll");
		Engine.Step();
		Assert.True(PlayerInput.RollButtonDown());
	}

	// The control lock at the end of a level: held Jump no longer counts.
	[Fact]
	public void J36_EndOfLevelLocksControl()
	{
		// While Jump is held it counts as held, until the control lock is touched.
		Level(5);
		HostInput.Press("Jump");
		Engine.Step();
		Assert.True(PlayerInput.JumpButtonHold());
		Touch(Scenes.Course.MuteControlX, 0.1f);
		Assert.False(PlayerInput.JumpButtonHold());
	}

	// A swipe down of 50 pixels rolls, once a first touch has ended.
	[Fact]
	public void J36_SwipeDownRolls()
	{
		Kit.Obj("Player", null, typeof(PlayerInput));
		bool Phase(TouchPhase phase, float y)
		{
			HostInput.SetTouches(new Touch { phase = phase, position = new Vector2(100, y) });
			Engine.Step();
			return PlayerInput.RollButtonDown();
		}
		// The first gesture moves 100 pixels down but cannot roll, because no earlier touch has
		// ended.
		Assert.False(Phase(TouchPhase.Began, 300) || Phase(TouchPhase.Moved, 200) || Phase(TouchPhase.Ended, 200));
		// In the second gesture, 300 to 260 is only 40 pixels; the next move to 250 reaches 50 and
		// rolls.
		Assert.False(Phase(TouchPhase.Began, 300) || Phase(TouchPhase.Moved, 260));
		Assert.True(Phase(TouchPhase.Moved, 250));
	}

	// The level's own touch Jump and Stop buttons, with the gamepad plugged in during play or already connected
	// when the level loads.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void J36_JoystickHidesTouchButtonsAndKeepsTheScreenAwake(bool connectedBeforeTheLevel)
	{
		if (connectedBeforeTheLevel) HostInput.SetJoysticks("Gamepad");
		Level(5);
		Transform buttons = ((VirtualButtonOnOff)UnityEngine.Object.FindObjectOfType(typeof(VirtualButtonOnOff))).transform;
		HostInput.SetJoysticks("Gamepad");
		// The 1.1 seconds give the level time to see the change. Both touch buttons hide and the
		// screen never sleeps; unplugging restores both.
		Engine.Run(1.1f);
		Assert.Equal(new[] { false, false }, buttons.Cast<Transform>().Select(b => b.gameObject.activeSelf));
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		HostInput.SetJoysticks();
		Engine.Run(1.1f);
		Assert.Equal(new[] { true, true }, buttons.Cast<Transform>().Select(b => b.gameObject.activeSelf));
		Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
	}

	[Fact]
	public void J39_DebugOverlaysAndGizmos()
	{
		Level(5);
		GameObject[] overlays = new[] { typeof(DebugText), typeof(ShowFPS), typeof(ShowTime), typeof(ShowBlueStoneCount) }.Select(t => Kit.Obj(t.Name, null, typeof(GUIText), t)).ToArray();
		// The IAPManager gives the debug text its message about no queried item.
		Kit.Obj("IAPManager", null, typeof(IAPManager));
		GameManager.Instance.blueStoneCount = 4;
		// After 3.5 seconds the overlays read 60 fps, "00:03" and the 4 stones set above.
		Engine.Run(3.5f);
		Assert.Equal(new[] { "No Item to Querry!", "60", "00:03", "4" }, overlays.Select(g => g.GetComponent<GUIText>().text));
		Gizmos.Drawn.Clear();
		Kit.Obj("Waypoint", null, typeof(Waypoint));
		Engine.Step();
		Assert.Empty(Gizmos.Drawn);
		// Gizmos are drawn only while DrawGizmos is on. The finally block switches it off again,
		// even if the step throws.
		Engine.DrawGizmos = true;
		try { Engine.Step(); } finally { Engine.DrawGizmos = false; }
		Assert.Contains("WireSphere (0, 0, 0) 0.5 color (0, 0, 1, 1)", Gizmos.Drawn);
	}
}
