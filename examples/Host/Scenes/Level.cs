// Level_1 ... Level_40: the level scene composed from the game's own scripts, with no art (Unity's part).
// What other level builders and tests can use:
//   Scenes.Level(n)            composes Level_n (registered for 1..40 as "Level_n").
//   Scenes.PlayerPrefab()      the player prefab CharacterSpawner instantiates (tag Player, children MeshTransform,
//                              frontHeel, backHeel; bones neck, handRight under MeshTransform/Model).
//   Scenes.Box(...)            a plain box piece (BoxCollider, solid or trigger on Ignore Raycast) with the scripts given.
//   Scenes.BlueStone/Medallion/CheckPoint/Death/JumpingWall  the course pieces, placed where asked.
//   Scenes.Course              the course layout of every Level_N (x along the run, ground top at y 0, z 0).
//   partial AddLevelExtras(n, course)  implemented by another file to add pieces to Level_n before it wakes.
//   Scenes.PlayLevel1ToEnd / PrintProgress / NextLevel  the scripted play the start uses.
// The world's music prefab (Resources AUDIO/Music/Music_World_*) is an empty prefab in the stand-in; the
// builder gives it what the audio creator expects of it: the MusicTransform tag and a music player.
// AudioManager rides on the audio creator's SFX prefab, so it wakes after the music and its Start finds it.
using System;
using UnityEngine;
using UnityEngine.Hosting;

public static partial class Scenes
{
	// Where the course pieces of every Level_N stand.
	public static class Course
	{
		/// <summary>
		/// Where the player prefab is spawned: 1.5 above the ground top at y 0, the same height
		/// CheckPoint gives its respawn point above its base.
		/// </summary>
		public static readonly Vector3 Spawn = new Vector3(0f, 1.5f, 0f);
		/// <summary>
		/// The pit runs from x 70 to 76: Ground_1 stops at PitStart and Ground_2 starts at PitEnd,
		/// leaving a 6-unit gap with the FallDown death trigger below it.
		/// </summary>
		public const float FirstStoneX = 6f, StoneStep = 2f, CheckPointX = 56f, PitStart = 70f, PitEnd = 76f;
		/// <summary>
		/// With the values above, the stones stand at x 6, 8, ... up to 6 + 2 × 21 = 48, all before
		/// the checkpoint at 56.
		/// </summary>
		public const int StoneCount = 22;                                 // from FirstStoneX, StoneStep apart
		/// <summary>
		/// Three more stones between the checkpoint at 56 and the second Jump press at 64.
		/// </summary>
		public static readonly float[] StonesAfterCheckPoint = { 58f, 60f, 62f };
		/// <summary>
		/// Medallions stand past the pit's far edge at 76, so they are only reached after the jump.
		/// </summary>
		public static readonly float[] MedallionX = { 82f, 88f, 94f };
		/// <summary>
		/// JumpBeforePitX is where the scripted play presses Jump again, 6 units short of the pit;
		/// the player passes MutePlayerControl at 120 before EndOfLevelTrigger at 128, and the
		/// ground goes on to 160.
		/// </summary>
		public const float JumpBeforePitX = 64f, MuteControlX = 120f, EndOfLevelX = 128f, GroundEnd = 160f;
	}

	/// <summary>
	/// Registers Level_1 through Level_40 under their names; each entry composes the same course
	/// and differs only in the number passed on to AddLevelExtras.
	/// </summary>
	static partial void RegisterLevels()
	{
		for (int i = 1; i <= 40; i++)
		{
			// A fresh copy per pass: C# shares one i across a for loop, so lambdas capturing i
			// would all see 41, its value after the loop ends.
			int n = i;
			Engine.RegisterScene("Level_" + n, () => Level(n));
		}
	}

	/// <summary>
	/// Declared without a body; LevelExtras.cs supplies it, forwarding n to LevelExtras.Add when
	/// that delegate is set. With no implementing part, C# drops the call in Level entirely.
	/// </summary>
	static partial void AddLevelExtras(int n, GameObject course);



	/// <summary>
	/// Builds the scene in a fixed order: music prefabs, the managers with the prefabs
	/// GlobalManagerController is given, the spawn point with the player prefab, the camera rig,
	/// the GUI roots and tutorial panel, then the course. Objects made earlier already exist when
	/// later ones are created, and the extras hook runs last, after every course piece is in place.
	/// </summary>
	public static void Level(int n)
	{
		// Called for every level built; MusicPrefabs skips any prefab that already has a
		// MainMenuMusic, so repeated builds do not add a second one.
		MusicPrefabs();
		GameObject managers = Kit.Obj("MANAGERS", null);
		Kit.Obj("GameManager", managers, typeof(GameManager));
		Kit.Obj("GuiManager", managers, typeof(GuiManager));
		Kit.Obj("ObjectiveManager", managers, typeof(ObjectiveManager));
		Kit.Obj("GetSaveData", managers, typeof(GetSaveData));
		// The button sound is a blank half-second clip from Kit.Clip.
		Kit.Obj("InGameButtonClicks", managers, typeof(InGameButtonClicks)).GetComponent<InGameButtonClicks>().buttonSfx = Kit.Clip("buttonClick");
		// The fields filled below take prefabs, not scene objects: made by Kit.Prefab, none of
		// their scripts wake here.
		GlobalManagerController g = Kit.Obj("GlobalManagerController", managers, typeof(GlobalManagerController)).GetComponent<GlobalManagerController>();
		g.wipeManager = WipePrefab();
		// The tag goes on the prefab itself, so anything instantiated from it carries
		// SFXTransform; AudioCreator is handed this prefab through its sfx field.
		GameObject sfx = Kit.Prefab("SFX", typeof(AudioManager));
		sfx.tag = "SFXTransform";
		g.audioCreator = Kit.Prefab("AudioCreator", typeof(AudioCreator));
		g.audioCreator.GetComponent<AudioCreator>().sfx = sfx;
		g.guiObjectsInstantiater = GuiPrefab();
		g.ezguiUIManager = Kit.Prefab("UIManager", typeof(UIManager), typeof(UIManagerGuiCameraFinder));
		g.blueStoneFxManager = Kit.Prefab("BlueStoneFxManager", typeof(BlueStoneFxManager));
		// bf and mf are the prefabs' own components, kept so their trail and collect effect
		// prefabs can be assigned; only the collect effects carry a ParticleSystem.
		BlueStoneFxManager bf = g.blueStoneFxManager.GetComponent<BlueStoneFxManager>();
		bf.trailFXSource = Kit.Prefab("BlueStoneTrailFX", typeof(BlueStoneTrailFX));
		bf.collectFXSource = Kit.Prefab("BlueStoneCollectFX", typeof(ParticleSystem), typeof(BlueStoneCollectFX));
		g.medallionFxManager = Kit.Prefab("MedallionFxManager", typeof(MedallionFxManager));
		MedallionFxManager mf = g.medallionFxManager.GetComponent<MedallionFxManager>();
		mf.trailFXSource = Kit.Prefab("MedallionTrailFX", typeof(MedallionTrailFX));
		mf.collectFXSource = Kit.Prefab("MedallionCollectFX", typeof(ParticleSystem), typeof(MedallionCollectFX));
		g.achievementManager = Kit.Prefab("AchievementManager", typeof(AchievementManager));
		g.GA_EventManager = Kit.Prefab("GA_EventManager", typeof(GA_EventManager));
		g.inGameShowAdManager = Kit.Prefab("InGameShowAdManager", typeof(InGameShowAdManager));
		g.qualityManager = Kit.Prefab("QualityManager", typeof(QualityManager));
		g.limitFPS = Kit.Prefab("LimitFPS", typeof(LimitFPS));
		g.fps = Kit.Prefab("FPS", typeof(GUIText), typeof(ShowFPS));

		// the player comes before the cameras: CameraFollow finds it when it wakes
		GameObject spawnPoint = Kit.Obj("CharacterSpawnPoint", null);
		spawnPoint.transform.position = Course.Spawn;
		// Each call to PlayerPrefab builds a new player prefab, so every level composed gets its
		// own.
		Kit.Obj("CharacterSpawner", spawnPoint, typeof(CharacterSpawner)).GetComponent<CharacterSpawner>().character = PlayerPrefab();

		GameObject cameras = Kit.Obj("CAMERAS", null);
		GameObject follow = Kit.Obj("CameraFollow", cameras);
		// The hierarchy is CAMERAS > CameraFollow > Main Camera; the MainCamera tag lets
		// Camera.main find it.
		GameObject main = Kit.Tagged("Main Camera", "MainCamera", follow);
		main.AddComponent<Camera>();
		main.AddComponent<Skybox>();
		main.AddComponent<MainCameraSkyBox>();
		main.AddComponent<CameraShake>();
		main.AddComponent<CameraFloat>();
		// CameraFollow goes on last, once its child camera already carries Camera, Skybox and the
		// shake and float scripts.
		follow.AddComponent<CameraFollow>();

		Kit.Obj("GUI", null);
		Kit.Obj("PARTICLE_FX", null);
		// The tutorial panel is a scene object, unlike the level's other GUI panels, which
		// GuiObjectsInstantiater is given as prefabs.
		GameObject tutorial = Kit.Panel("TutorialPanel", null, typeof(TutorialPanelControl), typeof(TutorialPanelDisabler));
		Kit.Text("TapToJump", tutorial, typeof(ButtonLokalization)).GetComponent<ButtonLokalization>().text = "TapToJump";

		GameObject course = Kit.Obj("LEVEL", null);
		// Centre x (-10 + 70) / 2 = 30 and width 70 + 10 = 80 make Ground_1 span x -10 to 70;
		// centre y -0.5 with height 1 puts its top at y 0.
		Box("Ground_1", course, new Vector3((-10f + Course.PitStart) / 2f, -0.5f, 0f), new Vector3(Course.PitStart + 10f, 1f, 10f), false);
		// Centre (76 + 160) / 2 = 118 and width 160 - 76 = 84 give x 76 to 160, the ground after
		// the pit.
		Box("Ground_2", course, new Vector3((Course.PitEnd + Course.GroundEnd) / 2f, -0.5f, 0f), new Vector3(Course.GroundEnd - Course.PitEnd, 1f, 10f), false);
		GameObject stones = Group("BLUE_STONES", course);
		// Centred at y 1, so each 1-unit trigger spans y 0.5 to 1.5 above the ground.
		for (int i = 0; i < Course.StoneCount; i++) BlueStone(stones, new Vector3(Course.FirstStoneX + Course.StoneStep * i, 1f, 0f));
		foreach (float x in Course.StonesAfterCheckPoint) BlueStone(stones, new Vector3(x, 1f, 0f));
		GameObject medallions = Group("MEDALLIONS", course);
		foreach (float x in Course.MedallionX) Medallion(medallions, new Vector3(x, 1f, 0f));
		// The checkpoint is given its base point on the ground; CheckPoint lifts the trigger and
		// respawn point from there.
		CheckPoint(course, new Vector3(Course.CheckPointX, 0f, 0f));
		// Centre x (70 + 76) / 2 = 73 and width 6 match the gap exactly; centre y -15 with height
		// 10 spans y -20 to -10, well below the ground top.
		Death(course, new Vector3((Course.PitStart + Course.PitEnd) / 2f, -15f, 0f), new Vector3(Course.PitEnd - Course.PitStart, 10f, 10f), DeathTrigger.DeathType.FallDown);
		// Both end triggers are 1 unit thick and 6 high, centred at y 3 so they span from the
		// ground top at 0 up to 6.
		Box("MutePlayerControl", course, new Vector3(Course.MuteControlX, 3f, 0f), new Vector3(1f, 6f, 10f), true, typeof(MutePlayerControl));
		Box("EndOfLevelTrigger", course, new Vector3(Course.EndOfLevelX, 3f, 0f), new Vector3(1f, 6f, 10f), true, typeof(EndOfLevelTrigger));
		// Last, so an extras handler runs after every course piece above exists.
		AddLevelExtras(n, course);
	}

	// The music prefab AudioCreator loads for each world: it is the MusicTransform and plays its theme.
	static void MusicPrefabs()
	{
		// The worlds whose music prefabs are loaded; each resolves to AUDIO/Music/Music_World_
		// plus the name, such as Music_World_1_BOSS.
		foreach (string w in new[] { "1", "1_BOSS", "2", "3", "4" })
		{
			// The as cast gives null both for a missing resource and for one that is not a
			// GameObject; either case is skipped.
			GameObject m = Resources.Load("AUDIO/Music/Music_World_" + w) as GameObject;
			// A prefab already holding MainMenuMusic was prepared by an earlier call and is left
			// as it is.
			if (m == null || m.GetComponent<MainMenuMusic>() != null) continue;
			m.tag = "MusicTransform";
			m.AddComponent<MainMenuMusic>().mainTheme = Kit.Clip("Music_World_" + w);
		}
	}

	/// <summary>
	/// Like the wipe setup in StoryCameras, but the WipeManager itself is a prefab here, and the
	/// camera prefab gets its Camera through AddComponent, whose return value fills wipeCamera
	/// directly.
	/// </summary>
	static GameObject WipePrefab()
	{
		GameObject wipe = Kit.Prefab("WipeManager", typeof(ScreenWipe), typeof(WipeManager));
		WipeManager w = wipe.GetComponent<WipeManager>();
		w.curve = Kit.Linear();
		w.shapeMesh = new Mesh();
		GameObject cam = Kit.Prefab("WipeCamera");
		cam.tag = "WipeCamera";
		w.wipeCamera = cam.AddComponent<Camera>();
		w.wipeBackGroundGO = Kit.Prefab("WipeBackground", typeof(MeshRenderer));
		return wipe;
	}

	// GuiObjectsInstantiater with its GUI prefabs: the EZ GUI panels, buttons and texts of a level.
	static GameObject GuiPrefab()
	{
		GameObject go = Kit.Prefab("GuiObjectsInstantiater", typeof(GuiObjectsInstantiater));
		GuiObjectsInstantiater gi = go.GetComponent<GuiObjectsInstantiater>();
		GameObject guiCam = Kit.Prefab("GuiCamera");
		guiCam.tag = "GuiCamera";
		// LayerMask.NameToLayer looks the GUI layer up by name; the pause button below goes on the
		// same layer.
		guiCam.layer = LayerMask.NameToLayer("GUI");
		// 1000 units above the course, whose pieces lie between y -20 and 6.
		guiCam.transform.position = new Vector3(0f, 1000f, -10f);
		Camera c = guiCam.AddComponent<Camera>();
		// Orthographic, so GUI placed in front of it is drawn without perspective.
		c.orthographic = true;
		gi.guiCamera = guiCam;
		gi.objective_GUI_Instantiater = ObjectivesPrefab();
		gi.jumpButton = Kit.Prefab("JumpButton", typeof(UIButton), typeof(JumpButtonControl));
		gi.stopButton = Kit.Prefab("StopButton", typeof(UIButton), typeof(StopButtonOnOff), typeof(StopButtonControl));
		// Pause is composed by hand rather than as a UIButton: a UIStateToggleBtn whose state 0 is
		// "Pause" and state 1 is "Play", with a trigger BoxCollider on the GUI layer.
		GameObject pause = Kit.Prefab("PauseButton");
		pause.layer = LayerMask.NameToLayer("GUI");
		pause.AddComponent<UIStateToggleBtn>().states = new[] { "Pause", "Play" };
		pause.AddComponent<BoxCollider>().isTrigger = true;
		pause.AddComponent<PauseButtonControl>();
		gi.pauseButton = pause;
		gi.mainMenuButton = Kit.Prefab("MainMenuButton", typeof(UIButton), typeof(MainMenuButtonControl));
		gi.restartButton = Kit.Prefab("RestartButton", typeof(UIButton), typeof(RestartLevelButtonControl));
		gi.resumeButton = Kit.Prefab("ResumeButton", typeof(UIButton), typeof(ResumeButtonControl));
		gi.nextLevelButton = Kit.Prefab("NextLevelButton", typeof(UIButton), typeof(NextLevelButtonControl));
		gi.levelNameText = Kit.Prefab("LevelNameText", typeof(SpriteText), typeof(ButtonLokalization));
		gi.levelNameText.GetComponent<ButtonLokalization>().text = "Level";
		// The level name text uses the key "Level" with addlevelId set.
		gi.levelNameText.GetComponent<ButtonLokalization>().addlevelId = true;
		gi.pauseMenuCountdownText = Kit.Prefab("PauseMenuCountdownText", typeof(SpriteText), typeof(PauseMenuCountdownText));
		gi.newItemUnlockObject = Kit.Prefab("NewItemUnlock", typeof(MeshRenderer), typeof(NewContentUnlockRotate));
		gi.tranparentObject = Kit.Prefab("TransparentObject", typeof(MeshRenderer));
		gi.counter = Kit.Prefab("Counter", typeof(SpriteText), typeof(Counter));
		gi.blueStoneCounter = Kit.Prefab("BlueStoneCounter", typeof(SpriteText), typeof(BlueStoneCounter));
		gi.medallionCounter = Kit.Prefab("MedallionCounter", typeof(SpriteText), typeof(MedallionCounter));
		gi.buttonsMainPanel = Kit.Prefab("ButtonsMainPanel", typeof(UIPanel), typeof(ButtonsMainPanel), typeof(VirtualButtonOnOff));
		gi.guiMainFadeOutPanel = Kit.Prefab("GuiMainFadeOutPanel", typeof(UIPanel), typeof(GuiMainFadeOutPanel));
		gi.mainMenuButtonPanel = Kit.Prefab("MainMenuButtonPanel", typeof(UIPanel), typeof(MainMenuButtonPanel));
		gi.restartLevelButtonPanel = Kit.Prefab("RestartButtonPanel", typeof(UIPanel), typeof(RestartButtonPanel));
		gi.resumeButtonPanel = Kit.Prefab("ResumeButtonPanel", typeof(UIPanel), typeof(ResumeButtonPanel));
		gi.nextLevelButtonPanel = Kit.Prefab("NextLevelButtonPanel", typeof(UIPanel), typeof(NextLevelButtonPanel));
		gi.levelNamePanel = Kit.Prefab("LevelNamePanel", typeof(UIPanel), typeof(LevelNamePanel));
		gi.pauseMenuCountdownPanel = Kit.Prefab("PauseMenuCountdownPanel", typeof(UIPanel), typeof(PauseMenuCountdownPanel));
		gi.newItemUnlockPanel = Kit.Prefab("NewItemUnlockPanel", typeof(UIPanel), typeof(NewItemUnlockPanel));
		gi.transparentPanel = Kit.Prefab("TransparentPanel", typeof(UIPanel), typeof(TranparentPanel));
		gi.counterPanel = Kit.Prefab("CounterPanel", typeof(UIPanel), typeof(CounterPanel));
		gi.blueStoneCounterPanel = Kit.Prefab("BlueStoneCounterPanel", typeof(UIPanel), typeof(BlueStonePanel));
		gi.medallionCounterPanel = Kit.Prefab("MedallionCounterPanel", typeof(UIPanel), typeof(MedallionPanel));
		return go;
	}

	static GameObject ObjectivesPrefab()
	{
		// The prefab Objectives_GUI_Instantiate is given: a text prefab per objective, the mesh
		// prefabs its spheres and stars use, and its main panel.
		GameObject go = Kit.Prefab("Objectives_GUI_Instantiate", typeof(Objectives_GUI_Instantiate));
		Objectives_GUI_Instantiate o = go.GetComponent<Objectives_GUI_Instantiate>();
		o.objective_1_TextObj = Kit.Prefab("Objective_1_Text", typeof(SpriteText), typeof(Objective_1_Text));
		o.objective_2_TextObj = Kit.Prefab("Objective_2_Text", typeof(SpriteText), typeof(Objective_2_Text));
		o.objective_3_TextObj = Kit.Prefab("Objective_3_Text", typeof(SpriteText), typeof(Objective_3_Text));
		o.timeSphere = Kit.Prefab("TimeSphere", typeof(MeshRenderer));
		o.blueStoneSphere = Kit.Prefab("BlueStoneSphere", typeof(MeshRenderer));
		o.medallionSphere = Kit.Prefab("MedallionSphere", typeof(MeshRenderer));
		o.starEmpty = Kit.Prefab("StarEmpty", typeof(MeshRenderer));
		// StarSolid gets its StarFX child before UIPanel and StarPanel are added, and StarPanel's
		// sound is a blank clip named "star".
		GameObject star = Kit.Prefab("StarSolid");
		Kit.Obj("StarFX", star, typeof(ParticleSystem));
		star.AddComponent<UIPanel>();
		star.AddComponent<StarPanel>().sfx = Kit.Clip("star");
		o.starSolid = star;
		o.starBackground = Kit.Prefab("StarBackground", typeof(MeshRenderer));
		o.objectiveMainPanel = Kit.Prefab("ObjectiveMainPanel", typeof(UIPanel), typeof(ObjectiveMainPanel));
		return go;
	}

	// The player prefab: the controller and its parts, with the children and bones they find.
	public static GameObject PlayerPrefab()
	{
		// Made with Engine.MakePrefab and tagged Player, the tag Scenes.Player searches by; every
		// child below is created before the first script, and PlayerController is added last.
		GameObject p = Engine.MakePrefab("Player");
		p.tag = "Player";
		GameObject mesh = Kit.Obj("MeshTransform", p);
		GameObject model = Kit.Obj("Model", mesh, typeof(Animation), typeof(SkinnedMeshRenderer), typeof(AudioSource));
		// PlayerSFX goes on Model beside its AudioSource, and all eight of its clips are blank.
		PlayerSFX s = model.AddComponent<PlayerSFX>();
		s.footStep = Kit.Clip("footStep"); s.jump = Kit.Clip("jump"); s.doubleJump = Kit.Clip("doubleJump"); s.roll = Kit.Clip("roll");
		s.slidingOnIce = Kit.Clip("slidingOnIce"); s.jumpWhileClimbUpDown = Kit.Clip("jumpWhileClimbUpDown"); s.climbUpDown = Kit.Clip("climbUpDown"); s.wallSlide = Kit.Clip("wallSlide");
		// The bones chain Model > neck > handRight.
		GameObject neck = Kit.Obj("neck", model);
		Kit.Obj("handRight", neck);
		// Both heels sit 0.9 below the root and 0.4 to either side along z, 0.8 apart.
		Kit.Obj("frontHeel", p).transform.localPosition = new Vector3(0f, -0.9f, 0.4f);
		Kit.Obj("backHeel", p).transform.localPosition = new Vector3(0f, -0.9f, -0.4f);
		p.AddComponent<CharacterController>();
		p.AddComponent<PlayerMotor>();
		p.AddComponent<PlayerState>();
		p.AddComponent<DetectCollider>();
		p.AddComponent<PlayerAnimation>();
		p.AddComponent<PlayerInput>();
		p.AddComponent<PlayerSmoothMeshRotate>();
		p.AddComponent<PlayerResetPosition>();
		// A mask with only the Default layer's bit: Default is layer 0, so 1 << 0 = 1.
		p.AddComponent<CheckForWrongFalling>().layerMask = 1 << LayerMask.NameToLayer("Default");
		PlayerFX fx = p.AddComponent<PlayerFX>();
		fx.dustFX = Kit.Prefab("DustFX", typeof(ParticleSystem));
		fx.padJumpFX = Kit.Prefab("PadJumpFX", typeof(ParticleSystem));
		GameObject daisy = Kit.Prefab("Daisy");
		Kit.Obj("_Transform", daisy);
		Kit.Obj("DaisyFX", daisy, typeof(ParticleSystem));
		// Eight petal children, Petal_0 to Petal_7, each with a MeshRenderer, handed to
		// DaisyGildeEffect as one array.
		GameObject[] petals = new GameObject[8];
		for (int i = 0; i < petals.Length; i++) petals[i] = Kit.Obj("Petal_" + i, daisy, typeof(MeshRenderer));
		daisy.AddComponent<DaisyGildeEffect>()._objects = petals;
		p.AddComponent<DaisyInstantiate>().daisy = daisy;
		ClothCape cape = p.AddComponent<ClothCape>();
		// The cape is its own prefab with an Animation and a CapeMesh child, referenced from
		// ClothCape rather than parented to the player.
		cape.clothCape = Kit.Prefab("Cape", typeof(Animation));
		Kit.Obj("CapeMesh", cape.clothCape, typeof(SkinnedMeshRenderer));
		cape.trailFX = Kit.Prefab("CapeTrail", typeof(CapeTrail));
		p.AddComponent<PlayerController>();
		return p;
	}

	// A plain box piece: a BoxCollider of the size given centred at the point, solid or a trigger. Triggers go on
	// the Ignore Raycast layer, out of the way of the player's ground and wall rays (set another layer after, if needed).
	public static GameObject Box(string name, GameObject parent, Vector3 center, Vector3 size, bool trigger, params Type[] scripts)
	{
		// Kit.Obj parents the object first; the position set after is world space, so center holds
		// whatever the parent is.
		GameObject go = Kit.Obj(name, parent);
		// Only triggers change layer; solid boxes keep the layer new objects get, and callers such
		// as JumpingWall set theirs afterwards.
		if (trigger) go.layer = LayerMask.NameToLayer("Ignore Raycast");
		go.transform.position = center;
		BoxCollider b = go.AddComponent<BoxCollider>();
		// Size is in the object's local units and the collider is centred on the object, so the
		// box spans center ± size / 2.
		b.size = size;
		b.isTrigger = trigger;
		foreach (Type t in scripts) go.AddComponent(t);
		return go;
	}

	// A group for collectibles, with the light probe anchor Collectibles looks for.
	public static GameObject Group(string name, GameObject parent)
	{
		GameObject go = Kit.Obj(name, parent);
		// Every group gets its own _LightProbeAnchor child, created before any collectible is
		// added to it.
		Kit.Obj("_LightProbeAnchor", go);
		return go;
	}

	public static GameObject BlueStone(GameObject group, Vector3 at)
	{
		// A 1-unit trigger cube with BlueStoneCollect, which is given the _Mesh child made inside
		// it.
		GameObject go = Box("BlueStone", group, at, new Vector3(1f, 1f, 1f), true, typeof(BlueStoneCollect));
		go.GetComponent<BlueStoneCollect>().mesh = Kit.Obj("_Mesh", go, typeof(MeshRenderer));
		return go;
	}

	public static GameObject Medallion(GameObject group, Vector3 at)
	{
		// The same shape as BlueStone, with MedallionCollect.
		GameObject go = Box("Medallion", group, at, new Vector3(1f, 1f, 1f), true, typeof(MedallionCollect));
		go.GetComponent<MedallionCollect>().mesh = Kit.Obj("_Mesh", go, typeof(MeshRenderer));
		return go;
	}

	// A checkpoint totem standing on the ground at the point: its trigger, respawn point and animated parts.
	public static GameObject CheckPoint(GameObject parent, Vector3 at)
	{
		// The trigger is 2 units along the run and 6 high, centred 3 above the base, so it spans
		// from the base up to 6 above it.
		GameObject go = Box("CheckPoint", parent, at + new Vector3(0f, 3f, 0f), new Vector3(2f, 6f, 10f), true);
		GameObject respawn = Kit.Obj("_ReSpawnPoint", go);
		// 1.5 above the base, the same height as Course.Spawn above the ground.
		respawn.transform.position = at + new Vector3(0f, 1.5f, 0f);
		GameObject feathers = Kit.Obj("Feathers", go);
		// Seventeen empty feathers named Feather_00 to Feather_16; the "00" format pads single
		// digits.
		for (int i = 0; i < 17; i++) Kit.Obj("Feather_" + i.ToString("00"), feathers);
		CheckPointTrigger c = go.AddComponent<CheckPointTrigger>();
		c.reSpawnPoint = respawn.transform;
		c.headTransform = Kit.Obj("Head", go).transform;
		c.leftWing = Kit.Obj("LeftWing", go).transform;
		c.rightWing = Kit.Obj("RightWing", go).transform;
		c.featherRoot = feathers.transform;
		c.eyeHeadNormal = Kit.Obj("EyeHeadNormal", go, typeof(MeshRenderer));
		c.eyeHeadClosed = Kit.Obj("EyeHeadClosed", go, typeof(MeshRenderer));
		c.eyeBottomNormal = Kit.Obj("EyeBottomNormal", go, typeof(MeshRenderer));
		c.eyeBottomClosed = Kit.Obj("EyeBottomClosed", go, typeof(MeshRenderer));
		c.heartGlowObject = Kit.Obj("HeartGlow", go, typeof(MeshRenderer));
		c.fx = Kit.Obj("CheckPointFX", go, typeof(CheckPointFX));
		c.sfx = Kit.Clip("checkPoint");
		c.animationCurve = Kit.Linear();
		c.heartDesiredColor = new[] { Color.blue, Color.green, Color.red, Color.yellow };
		return go;
	}

	// A wall the player can wall-jump from, and before it the trigger zone that gives the player the wall jump
	// speeds (WallJumpSpeedChanger's defaults).
	public static GameObject JumpingWall(GameObject parent, Vector3 center, Vector3 size)
	{
		GameObject go = Box("JumpingWall", parent, center, size, false);
		// The wall is solid, so Box leaves its layer alone, and the JumpingWall tag and layer are
		// set here.
		go.tag = "JumpingWall";
		go.layer = LayerMask.NameToLayer("JumpingWall");
		// The zone ends at the wall's near face and reaches 8 back along x: for a wall at x 100
		// with width 2, its centre is 100 - (1 + 4) = 95 and it spans 91 to 99. It is a child of
		// the wall, but Box sets its world position.
		Box("WallJumpSpeedChanger", go, center - new Vector3(size.x / 2f + 4f, 0f, 0f), new Vector3(8f, size.y, size.z), true, typeof(WallJumpSpeedChanger));
		return go;
	}

	public static GameObject Death(GameObject parent, Vector3 center, Vector3 size, DeathTrigger.DeathType type)
	{
		// A trigger on Ignore Raycast whose DeathTrigger is given the death type; Level uses
		// FallDown for the pit.
		GameObject go = Box("DeathTrigger", parent, center, size, true, typeof(DeathTrigger));
		go.GetComponent<DeathTrigger>().deathType = type;
		return go;
	}

	// ---- the scripted play of the start ----

	static GameObject Player { get { return GameObject.FindGameObjectWithTag("Player"); } }

	// From a loaded Level_1: waits for the wipe, presses Jump to start the run, jumps the pit and runs to the end.
	public static void PlayLevel1ToEnd()
	{
		// Stops with a message when another scene is loaded, since everything below reads
		// Level_1's layout.
		if (Application.loadedLevelName != "Level_1") { Console.WriteLine("Level_1 is not loaded (" + Application.loadedLevelName + ")"); return; }
		// RunUntil runs frames until the condition holds or 5 s pass; either way the play goes on.
		Engine.RunUntil(() => GameManager.Instance._wipeFinished, 5f);
		HostInput.Tap("Jump");
		// At x 64, 6 units before the pit at 70, the second Jump is pressed to cross the gap to
		// 76.
		Engine.RunUntil(() => Player.transform.position.x >= Course.JumpBeforePitX, 20f);
		HostInput.Tap("Jump");
		// Until the player reaches the end trigger at x 128; the wait allows 20 s for it.
		Engine.RunUntil(() => Player.transform.position.x >= Course.EndOfLevelX, 20f);
		// Found once after the end; the wait below reads its UIPanel each frame until the panel is
		// fully shown, for up to 15 s.
		NextLevelButtonPanel next = (NextLevelButtonPanel)UnityEngine.Object.FindObjectOfType(typeof(NextLevelButtonPanel));
		Engine.RunUntil(() => next.GetComponent<UIPanel>().IsShown && !next.GetComponent<UIPanel>().IsTransitioning, 15f);
		// Prints the player's x and GameManager's levelCompleteTime, to one and two decimals.
		Console.WriteLine("Level_1 played to its end at " + Player.transform.position.x.ToString("0.0") + ", time " + GameManager.Instance.levelCompleteTime.ToString("0.00") + " s");
	}

	/// <summary>
	/// Prints GameManager's run counters, ObjectiveManager's three objective results and the saved
	/// values for the level just played.
	/// </summary>
	public static void PrintProgress()
	{
		GameManager gm = GameManager.Instance;
		ObjectiveManager om = ObjectiveManager.Instance;
		string l = gm.levelName;
		Console.WriteLine("Counters: blue stones " + gm.blueStoneCount + ", medallions " + gm.medallionCount + ", double jumps " + gm.doubeJumpCount + ", halts " + gm.stopCount + ", rolls " + gm.rollCount);
		Console.WriteLine("Objectives met: time " + om.objective_1_Success + ", blue stones " + om.objective_2_Success + ", medallions " + om.objective_3_Success);
		// Keys are built from the level name and id, so for levelName Level_1 and levelId 1 they
		// read Level_1_BlueStoneCount and so on, plus Level_2_Unlock; any key never saved prints
		// the default 0.
		foreach (string key in new[] { l + "_BlueStoneCount", l + "_MedallionCount", l + "_Objective_1_Success", l + "_Objective_2_Success", l + "_Objective_3_Success", "Level_" + (gm.levelId + 1) + "_Unlock", "TotalPerfectFinish", "SavedUnlockedImageItem", "SavedUnlockedAudioItem", "TutorialViewCount" })
			Console.WriteLine("  " + key + " = " + PlayerPrefs.GetInt(key, 0));
	}

	// Taps the Next level button and runs until the next level has loaded.
	public static void NextLevel()
	{
		// Worked out before the tap, from the current level: levelId 1 gives Level_2.
		string next = "Level_" + (GameManager.Instance.levelId + 1);
		Kit.Tap(((NextLevelButtonControl)UnityEngine.Object.FindObjectOfType(typeof(NextLevelButtonControl))).gameObject);
		// TheEnd is accepted too, as it is the scene after Level_40; the wait allows 5 s.
		Engine.RunUntil(() => Application.loadedLevelName == next || Application.loadedLevelName == "TheEnd", 5f);
	}
}
