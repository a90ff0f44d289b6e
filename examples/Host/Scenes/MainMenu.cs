// MainMenu: the menu hub, composed from the game's menu scripts on EZ GUI controls with no art, and the
// scripted way from the menu into level 1 (Play, World 1, level 1).
using System;
using UnityEngine;
using UnityEngine.Hosting;

public static partial class Scenes
{
	static partial void RegisterMenu()
	{
		// Binds the scene name "MainMenu" to Build, so whenever the engine loads that scene the
		// whole menu hierarchy below is composed by code.
		Engine.RegisterScene("MainMenu", MainMenuScene.Build);
	}

	// From a loaded MainMenu: Play, the World 1 button, LevelButton_1, then frames until Intro is loaded.
	public static void MenuToLevel1()
	{
		foreach (string name in new[] { "PlayButton", "World_1_Button", "LevelButton_1" })
		{
			// GameObject.Find sees only active objects and runs after the previous tap's half
			// second has passed, so each named button must be active by then.
			Kit.Tap(GameObject.Find(name));
			Engine.Run(0.5f);
		}
		// Waits at most five seconds of frames for Intro to become the loaded level.
		Engine.RunUntil(() => Application.loadedLevelName == "Intro", 5f);
	}

}

// The MainMenu scene's builder and its parts.
static class MainMenuScene
{
	/// <summary>
	/// Passed as the language toggle's state list: seven states, in this order.
	/// </summary>
	static readonly string[] languageStates = { "turkish", "english", "german", "french", "spanish", "italian", "portuguese" };

	public static void Build()
	{
		// cameras: the main camera rides the camera panel that MainMenuCameraMove moves; the GUI camera is found by its tag
		GameObject cameras = Kit.Obj("CAMERAS", null);
		Kit.Camera("Main Camera", "MainCamera", Kit.Panel("CameraPanel", cameras, typeof(MainMenuCameraMove)));
		Camera gui = Kit.Camera("GUI Camera", "GuiCamera", cameras);
		// An orthographic size of 5 makes the GUI camera show 10 world units from bottom to top;
		// at z = -10 it looks along +z, Unity's default facing, toward the origin.
		gui.orthographic = true;
		gui.orthographicSize = 5f;
		gui.transform.position = new Vector3(0f, 0f, -10f);

		// managers
		GameObject managers = Kit.Obj("MANAGERS", null);
		// Both menu managers share one object; the button scripts reach MainMenuGuiManager through
		// UnitySingleton<MainMenuGuiManager>.Instance and read or change its menuState.
		Kit.Obj("MainMenuManager", managers, typeof(MainMenuManager), typeof(MainMenuGuiManager));
		Kit.Obj("IAPManager", managers, typeof(IAPManager));
		Kit.Obj("MainMenuShowAdManager", managers, typeof(MainMenuShowAdManager));
		Kit.Obj("GA_CustomEvents", managers, typeof(MainMenu_GA_CustomEvents));
		Kit.Obj("AchievementManager", managers, typeof(AchievementManager));
		// The button scripts clear UIManager.instance.blockInput after acting, and this is the
		// UIManager they reach.
		Kit.Obj("UIManager", managers, typeof(UIManager), typeof(UIManagerGuiCameraFinder), typeof(UIManagerAddJoyPadController));

		// ScreenWipe and WipeManager share one object; the wipe gets a linear curve, its own
		// camera tagged WipeCamera and a background prefab.
		WipeManager wipe = Kit.Obj("WipeManager", managers, typeof(ScreenWipe), typeof(WipeManager)).GetComponent<WipeManager>();
		wipe.curve = Kit.Linear();
		wipe.wipeCamera = Kit.Prefab("Wipe Camera", typeof(Camera)).GetComponent<Camera>();
		wipe.wipeCamera.gameObject.tag = "WipeCamera";
		wipe.wipeBackGroundGO = Kit.Prefab("WipeBackground");

		// The button scripts call UnitySingleton<MainMenuSFX>.Instance.PlaySFX and PlayErrorSfx,
		// and the MainMenuSFX built into this prefab carries the click, error and unlock clips set
		// below.
		MainMenuAudioCreator audio = Kit.Obj("MainMenuAudioCreator", managers, typeof(MainMenuAudioCreator)).GetComponent<MainMenuAudioCreator>();
		audio.menuSFX = Kit.Prefab("MainMenuSFX", typeof(MainMenuSFX));
		audio.menuSFX.tag = "SFXTransform";
		MainMenuSFX sfx = audio.menuSFX.GetComponent<MainMenuSFX>();
		sfx.buttonSFX = Kit.Clip("ButtonClick");
		sfx.buttonErrorSFX = Kit.Clip("ButtonError");
		sfx.extraLevelUnlock = Kit.Clip("ExtraLevelUnlock");
		// AudioManager rides on the music prefab, so it wakes after the menu music and its Start finds the theme playing
		audio.menuMusic = Kit.Prefab("MainMenuMusic", typeof(MainMenuMusic), typeof(AudioManager));
		audio.menuMusic.tag = "MusicTransform";
		audio.menuMusic.GetComponent<MainMenuMusic>().mainTheme = Kit.Clip("MainTheme");

		GameObject guiRoot = Kit.Obj("GUI", null);
		Kit.Panel("BlackPanel", guiRoot, typeof(BlackPanel));

		// Default: Play, the row of Gallery, Achievements, Remove ad and Options
		GameObject main = Kit.Obj("MainButtons", guiRoot);
		// Besides what MenuButton adds, Play carries PlayButtonControl and PlayButtonFocus; its
		// compass is the one that startHovered and Link use below.
		GameObject play = MenuButton("PlayButton", main, "Play", typeof(PlayButtonControl), typeof(PlayButtonFocus));
		GameObject gallery = MenuButton("GalleryButton", main, "Gallery", typeof(GalleryButtonControl));
		GameObject achievements = MenuButton("AchievementButton", main, "Achievements", typeof(AchievementButonControl), typeof(AchievementButtonCompass));
		GameObject options = MenuButton("OptionsButton", main, "Options", typeof(OptionsButtonControl), typeof(OptionsButtonCompass));
		// Remove ad sits under its own RemoveAdPanel rather than MainButtons, with RemoveAdCheck
		// beside its control, yet it still belongs to the bottom row's compass ring.
		GameObject removeAd = MenuButton("RemoveAdButton", Kit.Panel("RemoveAdPanel", guiRoot, typeof(RemoveAdPanel)), "RemoveAd", typeof(RemoveAdButtonControl), typeof(RemoveAdCheck));
		// The Achievements and Options compass helpers each get a reference to the other's button.
		achievements.GetComponent<AchievementButtonCompass>().optionsButton = options;
		options.GetComponent<OptionsButtonCompass>().achievementButton = achievements;
		// Play starts hovered, so a gamepad user begins on it; down from Play leads to Options,
		// and its other directions are left empty.
		play.GetComponent<UIGamepadCompass>().startHovered = true;
		Link(play, null, options, null, null);
		GameObject[] row = { gallery, achievements, removeAd, options };
		// The row is a ring: left is (i + 3) % 4, right is (i + 1) % 4, and up from any of them
		// returns to Play. For Gallery, i = 0, left is row[3], Options, and right is Achievements;
		// for Options, i = 3, right wraps to row[0], Gallery.
		for (int i = 0; i < row.Length; i++)
			Link(row[i], play, null, row[(i + 3) % 4], row[(i + 1) % 4]);

		// Back gets a compass but no Link, so its neighbours stay unset.
		GameObject back = MenuButton("BackButton", Kit.Panel("BackButtonPanel", guiRoot, typeof(BackButtonPanelControl)), "Back", typeof(BackButtonControl), typeof(MeshRenderer), typeof(BackButtonOnOff));

		// world selection: four panels that WorldButtonCreator fills with the world buttons
		GameObject worlds = Kit.Obj("WorldSelection", guiRoot);
		// Each world panel's _delayTime grows by 0.1 per world: 0 for World 1, then 0.1 and 0.2,
		// up to 0.3 for World 4.
		for (int w = 1; w <= 4; w++)
			Kit.Panel("World_" + w + "_MainPanel", worlds, typeof(World_Selection_PanelControl)).GetComponent<World_Selection_PanelControl>()._delayTime = 0.1f * (w - 1);
		WorldButtonCreator creator = Kit.Obj("WorldButtonCreator", guiRoot, typeof(WorldButtonCreator)).GetComponent<WorldButtonCreator>();
		// Worlds 2 to 4 get both an unlocked and a locked prefab; World 1 has only the unlocked
		// one.
		creator.world_1_Unlocked = WorldPrefab(1, typeof(World_1_ButtonControl), typeof(World_1_TextSize), WorldButtonsStarCountText.World.World_1);
		creator.world_2_Unlocked = WorldPrefab(2, typeof(World_2_ButtonControl), typeof(World_2_TextSize), WorldButtonsStarCountText.World.World_2);
		creator.world_3_Unlocked = WorldPrefab(3, typeof(World_3_ButtonControl), typeof(World_3_TextSize), WorldButtonsStarCountText.World.World_3);
		creator.world_4_Unlocked = WorldPrefab(4, typeof(World_4_ButtonControl), typeof(World_4_TextSize), WorldButtonsStarCountText.World.World_4);
		creator.world_2_Locked = LockedWorldPrefab(2);
		creator.world_3_Locked = LockedWorldPrefab(3);
		creator.world_4_Locked = LockedWorldPrefab(4);

		// level selection: ten buttons a world in two rows of five, neighbours found by CompassObjectFinder
		GameObject levels = Kit.Obj("LevelSelection", guiRoot);
		// Indexed by world, these focus scripts go on the first button of each world, which are
		// levels 1, 11, 21 and 31.
		Type[] focus = { typeof(Level_1_Focus), typeof(Level_11_Focus), typeof(Level_21_Focus), typeof(Level_31_Focus) };
		for (int w = 0; w < 4; w++)
		{
			GameObject world = Kit.Obj("World_" + (w + 1) + "_Levels", levels);
			for (int k = 0; k < 10; k++)
			{
				// id counts from 1 across all worlds, first is the world's first level, and r and
				// c are the row and column of k. For World 2 with k = 7: id = 18, first = 11, r =
				// 1, c = 2.
				int id = w * 10 + 1 + k, first = w * 10 + 1, r = k / 5, c = k % 5;
				GameObject b = Kit.Button("LevelButton_" + id, world, typeof(LevelButtonControl), typeof(CompassObjectFinder));
				if (k == 0) b.AddComponent(focus[w]);
				Compass(b);
				b.GetComponent<LevelButtonControl>().levelId = id;
				CompassObjectFinder f = b.GetComponent<CompassObjectFinder>();
				// Left and right wrap within the row. For level 18, right is 11 + 5 + 3 = 19 and
				// left is 11 + 5 + 6 % 5 = 17; for level 5, where c = 4, right wraps to 1 + 0 + 0
				// = 1.
				f.nextRightId = first + r * 5 + (c + 1) % 5;
				f.nextLeftId = first + r * 5 + (c + 4) % 5;
				// With only two rows, up and down both lead to the same column of the other row:
				// for level 18, that is 11 + 0 + 2 = 13.
				f.nextUpId = f.nextDownId = first + (1 - r) * 5 + c;
				Kit.Text("LevelNumber", b).GetComponent<SpriteText>().Text = id.ToString();
			}
		}

		// options
		GameObject optionsPanel = Kit.Panel("OptionsPanel", guiRoot, typeof(OptionsPanel));
		// The column order fixes the compass ring built below, from Music at index 0 to Restore at
		// index 5.
		GameObject[] column = {
			MenuToggle("MusicToggle", optionsPanel, "Music", new[] { "MusicOn", "MusicOff" }, typeof(MusicOnOffControl), typeof(MusicOnOffButtonFocus)),
			MenuToggle("SfxToggle", optionsPanel, "Sfx", new[] { "SfxOn", "SfxOff" }, typeof(SfxOnOffControl)),
			MenuToggle("LanguageToggle", optionsPanel, "Language", languageStates, typeof(LanguageControl)),
			MenuButton("CreditsButton", optionsPanel, "Credits", typeof(CreditsButtonControl)),
			MenuButton("ResetButton", optionsPanel, "ResetGame", typeof(ResetGameButtonControl)),
			MenuButton("RestoreButton", optionsPanel, "Restore", typeof(RestoreButtonControl)) };
		// transform.Find looks up the label child that MenuButton names from the button name plus
		// Text; if RestoreButton is renamed without changing this string, Find returns null and
		// the call throws.
		column[5].transform.Find("RestoreButtonText").gameObject.AddComponent<RestoreTextSize>();
		// Up is (i + 5) % 6 and down is (i + 1) % 6, so up from Music (i = 0) is Restore and down
		// from Restore wraps to Music; left and right stay empty.
		for (int i = 0; i < column.Length; i++)
			Link(column[i], column[(i + 5) % 6], column[(i + 1) % 6], null, null);

		// credits: the text scrolls up to its _BottomPoint and wraps
		GameObject credits = Kit.Text("CreditsText", Kit.Panel("CreditsPanel", guiRoot, typeof(CreditsPanel)), typeof(ButtonLokalization), typeof(CreditsTextScroll));
		credits.GetComponent<ButtonLokalization>().text = "Credits";
		// _BottomPoint is placed 10 units below the credits text's origin, in the text's local
		// space.
		Kit.Obj("_BottomPoint", credits).transform.localPosition = new Vector3(0f, -10f, 0f);

		// reset and quit questions
		GameObject reset = Kit.Panel("ResetPanel", guiRoot, typeof(ResetPanel));
		Label("ResetQuestionText", reset, "ResetQuestion");
		GameObject yes = MenuButton("YesButton", reset, "Yes", typeof(YesButtonControl));
		GameObject no = MenuButton("NoButton", reset, "No", typeof(NoButtonFocus), typeof(NoButtonControl));
		// Left and right from Yes both lead to No and back again, so either direction switches the
		// answer; the quit pair below works the same way.
		Link(yes, null, null, no, no);
		Link(no, null, null, yes, yes);
		GameObject quit = Kit.Panel("QuitPanel", guiRoot, typeof(QuitGamePanel));
		Label("QuitQuestionText", quit, "QuitQuestion");
		GameObject quitYes = MenuButton("QuitYesButton", quit, "Yes", typeof(QuitYesButtonControl));
		GameObject quitNo = MenuButton("QuitNoButton", quit, "No", typeof(QuitNoButtonControl), typeof(QuitNoButtonFocus));
		Link(quitYes, null, null, quitNo, quitNo);
		Link(quitNo, null, null, quitYes, quitYes);

		// purchase: start, fail and success texts over the purchase panel
		GameObject purchase = Kit.Panel("PurchasePanel", guiRoot, typeof(PurchasePanel));
		// Label adds the extra scripts in order after its ButtonLokalization, so each text gets a
		// MeshRenderer before its own script.
		Label("PurchaseStartText", purchase, "PurchaseStart", typeof(MeshRenderer), typeof(PurchaseStartText));
		Label("PurchaseFailText", purchase, "PurchaseFail", typeof(MeshRenderer), typeof(PurchaseFailText));
		Label("PurchaseSuccessText", purchase, "PurchaseSuccess", typeof(MeshRenderer), typeof(PurchaseSuccessText));

		// gallery selection, the image gallery and the audio gallery with their content buttons
		GameObject gallerySelection = Kit.Panel("GallerySelectionPanel", guiRoot);
		GameObject images = MenuButton("ImageGalleryButton", gallerySelection, "ImageGallery", typeof(ImageGalleryButtonControl), typeof(ImageGalleryFocus));
		GameObject audios = MenuButton("AudioGalleryButton", gallerySelection, "AudioGallery", typeof(AudioGalleryButtonControl));
		Link(images, null, null, audios, audios);
		Link(audios, null, null, images, images);
		// Ten image items and five audio items; only the audio panel gets a panel script.
		GalleryContents(Kit.Panel("ImageGalleryPanel", guiRoot), "Image", 10, typeof(ImageContent_1_Focus));
		GalleryContents(Kit.Panel("AudioGalleryPanel", guiRoot, typeof(AudioGalleryPanel)), "Audio", 5, typeof(AudioContent_1_Focus));
	}

	static UIGamepadCompass Compass(GameObject go)
	{
		// Every button built here gets its compass through this method, which Link and the
		// startHovered line depend on; hotkey is set to the empty string on each one.
		UIGamepadCompass c = go.AddComponent<UIGamepadCompass>();
		c.hotkey = "";
		return c;
	}

	static void Link(GameObject go, GameObject up, GameObject down, GameObject left, GameObject right)
	{
		// A null argument leaves that direction's neighbour field empty. The object must already
		// have a UIGamepadCompass; otherwise GetComponent finds none and the first assignment
		// throws.
		UIGamepadCompass c = go.GetComponent<UIGamepadCompass>();
		c.nextUp = up;
		c.nextDown = down;
		c.nextLeft = left;
		c.nextRight = right;
	}

	// A localised text: a SpriteText with ButtonLokalization and its BasicTexts key.
	static GameObject Label(string name, GameObject parent, string key, params Type[] scripts)
	{
		// The key goes into ButtonLokalization.text, and the extra scripts are added after it in
		// the order given.
		GameObject go = Kit.Text(name, parent, typeof(ButtonLokalization));
		go.GetComponent<ButtonLokalization>().text = key;
		foreach (Type t in scripts) go.AddComponent(t);
		return go;
	}

	// A menu button with its gamepad compass and its localised label.
	static GameObject MenuButton(string name, GameObject parent, string key, params Type[] scripts)
	{
		GameObject go = Kit.Button(name, parent, scripts);
		Compass(go);
		// The label child is named after the button plus Text, and the Restore lookup in Build
		// depends on that name.
		Label(name + "Text", go, key);
		return go;
	}

	static GameObject MenuToggle(string name, GameObject parent, string key, string[] states, params Type[] scripts)
	{
		// Works like MenuButton, except that the control is a toggle built from the given state
		// names.
		GameObject go = Kit.Toggle(name, parent, states, scripts);
		Compass(go);
		Label(name + "Text", go, key);
		return go;
	}

	static GameObject WorldPrefab(int w, Type control, Type textSize, WorldButtonsStarCountText.World world)
	{
		// Builds the unlocked world button prefab: a name label keyed World_w with the world's
		// text size script, a star count for the given world, UIButton and the world's control,
		// plus World_1Focus for World 1 only.
		GameObject p = Kit.Prefab("World_" + w + "_Unlocked");
		Label("WorldName", p, "World_" + w, textSize);
		Kit.Text("StarCount", p, typeof(WorldButtonsStarCountText)).GetComponent<WorldButtonsStarCountText>().world = world;
		p.AddComponent<UIButton>();
		p.AddComponent(control);
		if (w == 1) p.AddComponent<World_1Focus>();
		Compass(p);
		return p;
	}

	static GameObject LockedWorldPrefab(int w)
	{
		// A locked world shows only the Locked label, and every locked world uses the same
		// World_Locked_ButtonControl.
		GameObject p = Kit.Prefab("World_" + w + "_Locked");
		Label("LockedText", p, "Locked");
		p.AddComponent<UIButton>();
		p.AddComponent<World_Locked_ButtonControl>();
		Compass(p);
		return p;
	}

	static void GalleryContents(GameObject panel, string kind, int count, Type firstFocus)
	{
		GameObject[] items = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			items[i] = Kit.Button(kind + "Content_" + (i + 1), panel, typeof(GalleryContentControl));
			if (i == 0) items[i].AddComponent(firstFocus);
			GalleryContentControl g = items[i].GetComponent<GalleryContentControl>();
			g.contentType = kind;
			// contentId is the item's index from 0, which GalleryContentControl compares with the
			// saved unlocked count.
			g.contentId = i;
			Compass(items[i]);
		}
		for (int i = 0; i < count; i++)
			Link(items[i], null, null, items[(i + count - 1) % count], items[(i + 1) % count]);
	}
}
