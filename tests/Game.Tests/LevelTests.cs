// Level play (J16-J19, J22-J24, J26-J29, J38) on the host's Level_N scene, with input as a player gives it.
using System.Linq;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

/// <summary>
/// The tests load the real Level_N after MenuWrites and drive it only by HostInput and Kit.Tap.
/// Several re-register a level with Engine.RegisterScene to add or move pieces through Scenes
/// before loading it.
/// </summary>
public class LevelTests : GameTest
{
	static GameObject Player { get { return GameObject.FindGameObjectWithTag("Player"); } }
	static PlayerState State { get { return Player.GetComponent<PlayerState>(); } }
	static GameManager GM { get { return GameManager.Instance; } }
	/// <summary>
	/// FindObjectOfType gives null when no such object exists, and the cast keeps null, so
	/// Assert.Null can check that a component was removed.
	/// </summary>
	static T Find<T>() where T : Object { return (T)Object.FindObjectOfType(typeof(T)); }
	/// <summary>
	/// The UIPanel is taken from the same object as the T component, so T must sit on the panel
	/// itself.
	/// </summary>
	static UIPanel PanelOf<T>() where T : Component { return Find<T>().GetComponent<UIPanel>(); }

	// What the main menu writes before a level is entered: the blue stone total of Objectives.xml and the tutorial count.
	static void MenuWrites()
	{
		int sum = 0;
		// The loop covers Level_1 to Level_40, one blueStone entry each.
		for (int i = 1; i < 41; i++) sum += LoadObjectiveXMLData.LoadFromXml("Level_" + i, "blueStone");
		PlayerPrefs.SetInt("MaxBlueStoneCount", sum);
		// A count of 2 keeps the tutorial; J29_UsedUpTutorialIsRemoved shows that 0 removes it.
		PlayerPrefs.SetInt("TutorialViewCount", 2);
	}

	// Loads Level_n as the menu leaves it and runs until the opening wipe has ended.
	static void Load(int n)
	{
		MenuWrites();
		Engine.LoadScene("Level_" + n);
		// Input tapped before the wipe ends is ignored, so Load returns only once it has finished.
		Assert.True(Engine.RunUntil(() => GM._wipeFinished, 3f));
	}

	static void StartRun() { HostInput.Tap("Jump"); Engine.Run(0.1f); }
	/// <summary>
	/// RunTo uses &gt;= and gives each stretch up to 20 s.
	/// </summary>
	static void RunTo(float x) { Assert.True(Engine.RunUntil(() => Player.transform.position.x >= x, 20f)); }

	static void PlayToEnd(int n)
	{
		Load(n);
		StartRun();
		RunTo(Scenes.Course.JumpBeforePitX);
		// Jump at JumpBeforePitX clears the pit; the end panel must be shown and no longer moving
		// before the level counts as finished.
		HostInput.Tap("Jump");
		RunTo(Scenes.Course.EndOfLevelX);
		Assert.True(Engine.RunUntil(() => PanelOf<NextLevelButtonPanel>().IsShown && !PanelOf<NextLevelButtonPanel>().IsTransitioning, 10f));
	}

	[Fact]
	public void J16_LevelStartsUpWithItsManagersMusicSkyPlayerAndObjectives()
	{
		// The saved count is written before the load and must show up as
		// thisLevelSavedBlueStoneCount.
		PlayerPrefs.SetInt("Level_12_BlueStoneCount", 7);
		Load(12);
		Assert.Equal(12, GM.levelId);
		Assert.Equal(7, GM.thisLevelSavedBlueStoneCount);
		Assert.Equal(LoadObjectiveXMLData.LoadFromXml("Level_12", "time"), ObjectiveManager.Instance._objective_1_Threshold);
		Assert.Equal(LoadObjectiveXMLData.LoadFromXml("Level_12", "blueStone"), ObjectiveManager.Instance._objective_2_Threshold);
		Assert.NotNull(GameObject.Find("MANAGERS/WipeManager(Clone)"));
		// For Level_12 the music, the sky and the managers are all expected as World_2 objects.
		Assert.NotNull(GameObject.Find("AUDIO/Music_World_2(Clone)"));
		Assert.True(GameObject.FindGameObjectWithTag("MusicTransform").GetComponentInChildren<AudioSource>().isPlaying);
		Assert.Equal("Sky_World_2", Camera.main.GetComponent<Skybox>().material.name);
		Assert.NotNull(Find<UIManager>());
		Assert.NotNull(Find<InGameShowAdManager>());
		Assert.NotNull(Find<JumpButtonControl>());
		Assert.NotNull(Find<StopButtonControl>());
		Assert.Equal(Scenes.Course.Spawn.x, Player.transform.position.x, 3);
		Assert.Equal(PlayerState.CharacterState.Starting, State.state);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void J16_NoInGameAdsWhenAdFree()
	{
		PlayerPrefs.SetInt("HasUnlockedAdFreeMode", 1);
		Load(1);
		Assert.Null(Find<InGameShowAdManager>());
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void J17_JumpOrTheTouchJumpButtonStartsTheRun(bool touch)
	{
		Load(1);
		if (touch) Kit.Tap(Find<JumpButtonControl>().gameObject); else HostInput.Tap("Jump");
		Engine.Run(1.5f);
		Assert.True(GM.levelHasStarted);
		Assert.Equal(PlayerState.CharacterState.Running, State.state);
		// Run 1.5 s after the start, the player is between x = 19 and x = 25.
		Assert.InRange(Player.transform.position.x, 19f, 25f);
		// passedTime near 1.5 shows as "00:01", so the counter displays whole seconds.
		Assert.Equal("00:01", Find<Counter>().GetComponent<SpriteText>().Text);
		Assert.InRange(GM.passedTime, 1.4f, 1.6f);
		// The tutorial is dismissed here 1.5 s into the run, well before the 4 s after the wipe
		// that J29 checks, so it goes when the run starts.
		Assert.Equal("Dismiss Back", PanelOf<TutorialPanelControl>().LastTransition);
	}

	[Fact]
	public void J17_TheRunWaitsForTheOpeningWipe()
	{
		MenuWrites();
		Engine.LoadScene("Level_1");
		// The Jump 0.5 s into the load falls during the wipe and must not start the run.
		Engine.Run(0.5f);
		HostInput.Tap("Jump");
		Engine.Run(0.3f);
		Assert.False(GM.levelHasStarted);
		Assert.True(Engine.RunUntil(() => GM._wipeFinished, 1f));
		StartRun();
		Assert.True(GM.levelHasStarted);
	}

	[Theory]
	[InlineData(1, 0)]
	[InlineData(2, 1)]
	public void J18_JumpAndDoubleJumpFromLevel2(int level, int doubleJumps)
	{
		Load(level);
		StartRun();
		Engine.Run(0.3f);
		float y = Player.transform.position.y;
		HostInput.Tap("Jump");
		Engine.Run(0.2f);
		Assert.Equal(PlayerState.CharacterState.Jumping, State.state);
		Assert.True(Player.transform.position.y > y + 1f);
		HostInput.Tap("Jump");
		Engine.Run(0.1f);
		// doubeJumpCount stays 0 on Level_1, and the second tap leaves the state Jumping there.
		Assert.Equal(doubleJumps, GM.doubeJumpCount);
		Assert.Equal(doubleJumps == 1 ? PlayerState.CharacterState.DoubleJumping : PlayerState.CharacterState.Jumping, State.state);
	}

	[Fact]
	public void J18_WallJumpTurnsThePlayer()
	{
		Engine.RegisterScene("Level_3", () =>
		{
			Scenes.Level(3);
			// The added wall at x = 22 is 12 tall, so the jump from x = 14 reaches it in the air.
			Scenes.JumpingWall(null, new Vector3(22f, 6f, 0f), new Vector3(2f, 12f, 10f));
		});
		Load(3);
		StartRun();
		RunTo(14f);
		HostInput.Tap("Jump");
		Assert.True(Engine.RunUntil(() => State.canWallJump && !Player.GetComponent<CharacterController>().isGrounded, 1f));
		HostInput.Tap("Jump");
		Engine.Run(0.2f);
		Assert.Equal(PlayerState.CharacterState.WallJumping, State.state);
		Assert.Equal(-1, Player.GetComponent<PlayerMotor>().rotDirection);
		// After the wall jump the player runs back, with rotDirection -1, to the left of x = 20.
		Assert.True(Player.transform.position.x < 20f);
	}

	[Theory]
	[InlineData(3, 0)]
	[InlineData(4, 1)]
	public void J19_HoldingStopHaltsFromLevel4(int level, int halts)
	{
		Load(level);
		// Level_3 has no Stop button, and holding Stop there must not halt the run.
		Assert.Equal(halts == 1, Find<StopButtonControl>() != null);
		StartRun();
		Engine.Run(0.5f);
		HostInput.Press("Stop");
		Engine.Run(1f);
		float x = Player.transform.position.x;
		Engine.Run(1f);
		Assert.Equal(halts, GM.stopCount);
		// In the second of the two seconds Stop is held, a halted player moves less than 0.1.
		Assert.Equal(halts == 1, Player.transform.position.x - x < 0.1f);
		HostInput.Release("Stop");
		Engine.Run(0.5f);
		Assert.Equal(PlayerState.CharacterState.Running, State.state);
	}

	[Theory]
	[InlineData(20, false)]
	[InlineData(21, true)]
	public void J19_HoldingStopInTheAirGlidesFromLevel21(int level, bool glides)
	{
		Load(level);
		StartRun();
		Engine.Run(0.3f);
		HostInput.Tap("Jump");
		Engine.Run(0.4f);
		HostInput.Press("Stop");
		Engine.Run(0.3f);
		Assert.Equal(glides, State.state == PlayerState.CharacterState.Gliding);
		// After 0.3 s of Stop held in the air, glideTime above 0.2 shows the glide ran almost the
		// whole time.
		Assert.Equal(glides, GM.glideTime > 0.2f);
		Engine.Run(1.2f);   // a full glide hides every petal of the daisy
		Assert.Empty(Engine.Exceptions);
	}

	[Theory]
	[InlineData(30, 0)]
	[InlineData(31, 1)]
	public void J19_RollFromLevel31(int level, int rolls)
	{
		Load(level);
		StartRun();
		Engine.Run(0.3f);
		HostInput.Tap("Roll");
		Engine.Run(0.1f);
		Assert.Equal(rolls, GM.rollCount);
		Assert.Equal(rolls == 1, State.state == PlayerState.CharacterState.Rolling);
	}

	[Fact]
	public void J22_TouchingStonesAndMedallionsCountsAndShowsThem()
	{
		Load(1);
		StartRun();
		// FirstStoneX + 2 * StoneStep is the third stone, and one unit past it the count is 3.
		RunTo(Scenes.Course.FirstStoneX + Scenes.Course.StoneStep * 2 + 1f);
		Assert.Equal(3, GM.blueStoneCount);
		Assert.Equal("3", Find<BlueStoneCounter>().GetComponent<SpriteText>().Text);
		GameObject stone = GameObject.Find("LEVEL/BLUE_STONES/BlueStone");
		// The stone found first under that path has its mesh hidden and a playing particle effect.
		Assert.False(stone.GetComponent<BlueStoneCollect>().mesh.renderer.enabled);
		Assert.Contains(Find<BlueStoneFxManager>().GetComponentsInChildren<ParticleSystem>(), p => p.isPlaying);
		Assert.Equal("Bring In Forward", PanelOf<BlueStonePanel>().LastTransition);
		RunTo(Scenes.Course.JumpBeforePitX);
		HostInput.Tap("Jump");
		RunTo(Scenes.Course.MedallionX[0] + 1f);
		Assert.Equal(1, GM.medallionCount);
		Assert.Equal("1/3", Find<MedallionCounter>().GetComponent<SpriteText>().Text);
	}

	// Stones picked up less than half a second apart count as a row: 31 in a row complete the first row
	// achievement; a halt on the way is a slow pickup that starts the row again.
	[Theory]
	[InlineData(false, 1)]
	[InlineData(true, 0)]
	public void J22_StonesInARowCountTowardTheRowAchievement(bool halt, int completes)
	{
		Engine.RegisterScene("Level_4", () =>
		{
			Scenes.Level(4);
			// Extra stones from x = 50 to 68, one every StoneStep, skip 58 to 62; without a halt
			// the row still completes.
			for (float x = 50f; x < 68f; x += Scenes.Course.StoneStep) if (x < 58f || x > 62f) Scenes.BlueStone(GameObject.Find("LEVEL/BLUE_STONES"), new Vector3(x, 1f, 0f));
		});
		// The service is authenticated before the load, so the unlock can be seen in
		// PlayGameServices.Unlocked.
		PlayGameServices.authenticate();
		Load(4);
		StartRun();
		if (halt)
		{
			RunTo(20f);
			HostInput.Press("Stop");
			// The 0.6 s halt is longer than the half-second gap, so the next stone starts the row
			// again.
			Engine.Run(0.6f);
			HostInput.Release("Stop");
		}
		RunTo(67f);
		Assert.Equal(31, GM.blueStoneCount);
		Assert.Equal(completes, PlayerPrefs.GetInt("Achievement_YOUR_ACHIEVEMENT_ID_BLUESTONE_ROW_1_HasComplete"));
		Assert.Equal(completes == 1, PlayGameServices.Unlocked.Contains("YOUR_ACHIEVEMENT_ID_BLUESTONE_ROW_1"));
	}

	[Fact]
	public void J23_CheckpointStoresTheRespawnPointAndCountsAndRaisesTheTotem()
	{
		Load(1);
		CheckPointTrigger totem = Find<CheckPointTrigger>();
		float head = totem.headTransform.localPosition.y;
		StartRun();
		RunTo(Scenes.Course.CheckPointX + 2f);
		Engine.Run(0.5f);
		Assert.NotEqual(head, totem.headTransform.localPosition.y);
		// Reaching the checkpoint scales the totem's fx to 2 and hides its closed-eye renderer.
		Assert.Equal(new Vector3(2f, 2f, 2f), totem.fx.transform.localScale);
		Assert.False(totem.eyeHeadClosed.renderer.enabled);
	}

	[Fact]
	public void J24_DeathInThePitRespawnsAtTheCheckpointWithItsCounts()
	{
		Load(1);
		StartRun();
		RunTo(Scenes.Course.CheckPointX + 1f);
		int atCheckPoint = GM.blueStoneCount;
		Assert.True(Engine.RunUntil(() => State.isDead, 10f));
		// The stones picked up after the checkpoint are counted before the death.
		Assert.True(GM.blueStoneCount > atCheckPoint);
		Assert.Contains(GA_Design.Events, e => e.name == "PlayerDead");
		Engine.Run(1.9f);
		Assert.True(State.isDead);
		// Still dead at 1.9 s and alive by 2.2 s, the respawn comes about 2 s after the death.
		Assert.True(Engine.RunUntil(() => !State.isDead, 0.3f));
		Assert.InRange(Player.transform.position.x, Scenes.Course.CheckPointX, Scenes.Course.CheckPointX + 1f);
		// The stone count goes back to its checkpoint value, and the collected stone is shown
		// again.
		Assert.Equal(atCheckPoint, GM.blueStoneCount);
		Assert.True(GameObject.Find("LEVEL/BLUE_STONES/BlueStone").GetComponent<BlueStoneCollect>().mesh.renderer.enabled);
	}

	[Fact]
	public void J24_FallingWithNoGroundBelowSelfEliminates()
	{
		Engine.RegisterScene("Level_5", () =>
		{
			Scenes.Level(5);
			// The level's DeathTrigger is moved to y = 500, out of the way, so the player falls
			// with nothing to kill him.
			GameObject.Find("LEVEL/DeathTrigger").transform.position = new Vector3(0f, 500f, 0f);
		});
		Load(5);
		StartRun();
		// A fall below y = -20 ends in a respawn at the checkpoint x, rounded to whole units, with
		// the SelfEliminate event.
		Assert.True(Engine.RunUntil(() => Player.transform.position.y < -20f, 10f));
		Assert.True(Engine.RunUntil(() => Player.transform.position.y > 0f, 5f));
		Assert.Equal(Scenes.Course.CheckPointX, Player.transform.position.x, 0);
		Assert.Contains(GA_Design.Events, e => e.name == "SelfEliminate");
	}

	// The death plays its type's sound from Resources SFX/.
	[Theory]
	[InlineData(DeathTrigger.DeathType.Normal, "punch")]
	[InlineData(DeathTrigger.DeathType.FallDown, "fallDown")]
	[InlineData(DeathTrigger.DeathType.DieByFire, "dieFire")]
	[InlineData(DeathTrigger.DeathType.FallInLava, "dieLava")]
	public void J24_DeathPlaysTheSoundOfItsType(DeathTrigger.DeathType type, string clip)
	{
		Engine.RegisterScene("Level_5", () =>
		{
			Scenes.Level(5);
			GameObject.Find("LEVEL/DeathTrigger").GetComponent<DeathTrigger>().deathType = type;
		});
		Load(5);
		StartRun();
		Assert.True(Engine.RunUntil(() => State.isDead, 10f));
		// The sound object's name is "SFX:" with two spaces and then the clip name.
		AudioSource sound = GameObject.Find("SFX:  " + clip).GetComponent<AudioSource>();
		Assert.True(sound.isPlaying);
		Assert.Same(Resources.Load("SFX/" + clip), sound.clip);
	}

	[Fact]
	public void J26_EndOfLevelSavesObjectivesBestsUnlockAndShowsThePanels()
	{
		PlayToEnd(1);
		// Level_1's full run saves 20 stones, 3 medallions and all three objectives, and unlocks
		// Level_2.
		Assert.Equal(20, PlayerPrefs.GetInt("Level_1_BlueStoneCount"));
		Assert.Equal(3, PlayerPrefs.GetInt("Level_1_MedallionCount"));
		for (int k = 1; k <= 3; k++) Assert.Equal(1, PlayerPrefs.GetInt("Level_1_Objective_" + k + "_Success"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level_2_Unlock"));
		Assert.Equal(1, PlayerPrefs.GetInt("TotalPerfectFinish"));
		Assert.True(PanelOf<ObjectiveMainPanel>().IsShown);
		Assert.True(PanelOf<RestartButtonPanel>().IsShown);
		Assert.Equal(3, Object.FindObjectsOfType(typeof(StarPanel)).Length);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void J26_ObjectivesFollowTheLevelsXmlThresholds()
	{
		Load(4);
		StartRun();
		// Holding Stop for 60 s fails the time objective, objective 1.
		HostInput.Press("Stop");
		Engine.Run(60f);
		HostInput.Release("Stop");
		RunTo(Scenes.Course.JumpBeforePitX);
		HostInput.Tap("Jump");
		RunTo(Scenes.Course.MuteControlX + 1f);
		Assert.Equal(0, PlayerPrefs.GetInt("Level_4_Objective_1_Success"));
		Assert.Equal(0, PlayerPrefs.GetInt("Level_4_Objective_2_Success"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level_4_Objective_3_Success"));
		// The saved stone count is the course's stones plus those after the checkpoint.
		Assert.Equal(Scenes.Course.StoneCount + Scenes.Course.StonesAfterCheckPoint.Length, PlayerPrefs.GetInt("Level_4_BlueStoneCount"));
	}

	[Theory]
	[InlineData(0, 0, 0, 0)]
	[InlineData(-10, 22, 1, 1)]
	public void J26_GalleryItemsUnlockPerThreshold(int stonesShort, int medallionsBefore, int images, int audios)
	{
		MenuWrites();
		// Level_7 starts 10 stones under GetSaveData.imageThreshold and Level_8 holds 22
		// medallions. After finishing Level_1 (20 stones and 3 medallions, per J26), one image and
		// one audio item must unlock; with nothing saved beforehand, neither does.
		if (stonesShort != 0) PlayerPrefs.SetInt("Level_7_BlueStoneCount", GetSaveData.imageThreshold + stonesShort);
		PlayerPrefs.SetInt("Level_8_MedallionCount", medallionsBefore);
		PlayToEnd(1);
		Assert.Equal(images, PlayerPrefs.GetInt("SavedUnlockedImageItem"));
		Assert.Equal(audios, PlayerPrefs.GetInt("SavedUnlockedAudioItem"));
		Assert.Equal(images + audios > 0, PanelOf<NewItemUnlockPanel>().IsShown);
	}

	[Fact]
	public void J26_NextLevelAfter40IsTheEnd()
	{
		PlayToEnd(40);
		// Finishing Level_40 unlocks no Level_41, and the next level after it is TheEnd.
		Assert.Equal(0, PlayerPrefs.GetInt("Level_41_Unlock"));
		Scenes.NextLevel();
		Assert.Equal("TheEnd", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("next", "Level_3")]
	[InlineData("restart", "Level_2")]
	[InlineData("menu", "MainMenu")]
	public void J27_LeavingALevelClicksSendsWipesAndLoadsASecondLater(string button, string scene)
	{
		if (button == "next") PlayToEnd(2);
		else
		{
			Load(2);
			StartRun();
			Kit.Tap(Find<PauseButtonControl>().gameObject);
			// Restart and menu are reached from the pause panel, opened 0.6 s before the tap.
			Engine.Run(0.6f);
		}
		GameObject control = button == "next" ? Find<NextLevelButtonControl>().gameObject : button == "restart" ? Find<RestartLevelButtonControl>().gameObject : Find<MainMenuButtonControl>().gameObject;
		int loads = 0;
		// The handler is added after setup, so only the load started by the tapped button is
		// counted.
		Engine.SceneLoaded += name => loads++;
		Kit.Tap(control);
		Engine.Run(0.1f);
		Assert.NotNull(GameObject.Find("SFX:  buttonClick"));
		Assert.Contains(GA_Design.Events, e => e.name == "Level_2");
		// After the tap, timeScale is 1 again even when the button was on the pause panel.
		Assert.Equal(1f, Time.timeScale);
		Engine.Run(0.8f);
		Assert.Equal(0, loads);
		// No load has happened 0.9 s after the tap, and one comes within 0.3 s more, about a
		// second after it.
		Assert.True(Engine.RunUntil(() => loads == 1, 0.3f));
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Fact]
	public void J28_PauseStopsTimeAndResumeCountsDownInRealTime()
	{
		Load(1);
		StartRun();
		Kit.Tap(Find<PauseButtonControl>().gameObject);
		Engine.Run(0.1f);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(PanelOf<ResumeButtonPanel>().IsShown);
		float x = Player.transform.position.x;
		Engine.Run(1f);
		// With timeScale 0 the player does not move during one second of paused play.
		Assert.Equal(x, Player.transform.position.x);
		Kit.Tap(Find<ResumeButtonControl>().gameObject);
		Engine.Run(0.5f);
		// Half a second after Resume the countdown shows "2" while timeScale is still 0, so the
		// countdown runs in real time.
		Assert.Equal("2", Find<PauseMenuCountdownText>().GetComponent<SpriteText>().Text);
		Assert.Equal(0f, Time.timeScale);
		Engine.Run(1f);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(GuiManager.Instance.paused);
	}

	[Theory]
	[InlineData("escape")]
	[InlineData("background")]
	public void J28_EscapeOrGoingToTheBackgroundPauses(string how)
	{
		Load(1);
		StartRun();
		// The Escape key and the application going to the background both lead to the same pause.
		if (how == "escape") HostInput.Tap("Escape"); else Engine.SetApplicationPaused(true);
		Engine.Run(0.1f);
		Assert.True(GuiManager.Instance.paused);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void J29_TutorialLeavesFourSecondsAfterTheWipeAndCountsDownOnEachLoad()
	{
		Load(1);
		Engine.Run(3.5f);
		// 3.5 s after the wipe the tutorial is still shown, and by 4.5 s it has left.
		Assert.NotEqual("Dismiss Back", PanelOf<TutorialPanelControl>().LastTransition);
		Engine.Run(1f);
		Assert.Equal("Dismiss Back", PanelOf<TutorialPanelControl>().LastTransition);
		Kit.Tap(Find<PauseButtonControl>().gameObject);
		Kit.Tap(Find<RestartLevelButtonControl>().gameObject);
		// Right after the restart tap, TutorialViewCount reads 1, one less than the 2 written by
		// MenuWrites.
		Assert.Equal(1, PlayerPrefs.GetInt("TutorialViewCount"));
	}

	[Fact]
	public void J29_UsedUpTutorialIsRemoved()
	{
		MenuWrites();
		PlayerPrefs.SetInt("TutorialViewCount", 0);
		Engine.LoadScene("Level_1");
		// With a count of 0, the tutorial panel is gone 0.1 s after loading.
		Engine.Run(0.1f);
		Assert.Null(Find<TutorialPanelControl>());
	}

	[Fact]
	public void J38_LevelNameShowsTheLevelIdInTheSavedLanguage()
	{
		PlayerPrefs.SetString("Language", "ger");
		Load(12);
		// The label is the "Level" text from BasicTexts in the saved language, followed by a space
		// and the level id.
		Assert.Equal(LoadObjectiveXMLData.ButtonName("BasicTexts", "Level", "ger") + " 12", Find<LevelNamePanel>().GetComponentInChildren<SpriteText>().Text);
	}
}
