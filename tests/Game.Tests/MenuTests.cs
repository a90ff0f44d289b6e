// The main menu's jobs (J4-J15, J37, J38) and the rules they rest on, through the host's MainMenu scene.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;
using State = MainMenuGuiManager.MenuState;

public class MenuTests : GameTest
{
	const string Sku = "manuganu2_remove_ad", Package = "com.Galnedor.Manuganu2";

	static State Menu { get { return MainMenuGuiManager.Instance.menuState; } }
	static string Text(string name) { return GameObject.Find(name).GetComponent<SpriteText>().Text; }
	static bool Sent(string name) { return Events(name) > 0; }
	static float? Value(string name) { return GA_Design.Events.Last(e => e.name == name).value; }
	static bool Played(string clip) { return GameObject.Find("SFX:  " + clip) != null; }
	static string Xml(string key, string lang) { return LoadObjectiveXMLData.ButtonName("BasicTexts", key, lang); }

	[Fact]
	public void J4_PlayOpensTheWorldsAndAnOpenWorldItsLevels()
	{
		Load();
		Tap("PlayButton");
		Assert.Equal(State.WorldSelection, Menu);
		Engine.Run(0.5f);
		Assert.Equal("Bring In Forward", Panel("World_4_MainPanel").LastTransition);
		Assert.NotNull(GameObject.Find("World_1_Button").GetComponent<World_1_ButtonControl>());
		Tap("World_2_Button");
		Assert.True(Played("ButtonError"));
		Assert.Equal(State.WorldSelection, Menu);
		Tap("World_1_Button");
		Assert.Equal(State.LevelSelection, Menu);
		Assert.Empty(Engine.Exceptions);
	}

	[Theory]
	[InlineData(2)]
	[InlineData(3)]
	[InlineData(4)]
	public void J4_AWorldOpensWhenItsFirstLevelIsUnlocked(int world)
	{
		// Unlocks the first level of the given world, since worlds hold ten levels each: world 3
		// gives (3 - 1) * 10 + 1 = 21, so Level_21_Unlock. The loop then checks that only that
		// world's button lost its locked control, while the other two of worlds 2 to 4 stay
		// locked.
		PlayerPrefs.SetInt("Level_" + ((world - 1) * 10 + 1) + "_Unlock", 1);
		Load();
		for (int w = 2; w <= 4; w++)
			Assert.Equal(w != world, GameObject.Find("World_" + w + "_Button").GetComponent<World_Locked_ButtonControl>() != null);
	}

	[Fact]
	public void J4_StarCountTextShowsTheStarsOfEachWorld()
	{
		// Three objectives in levels 1 to 10 give world 1 "3/30", with 10 levels of 3 objectives
		// each. The one objective in level 11 gives world 2 "1/30". Level 11 is unlocked so that
		// world 2 opens.
		PlayerPrefs.SetInt("Level_1_Objective_1_Success", 1);
		PlayerPrefs.SetInt("Level_1_Objective_3_Success", 1);
		PlayerPrefs.SetInt("Level_10_Objective_2_Success", 1);
		PlayerPrefs.SetInt("Level_11_Objective_1_Success", 1);
		PlayerPrefs.SetInt("Level_11_Unlock", 1);
		Load();
		Assert.Equal("3/30", GameObject.Find("World_1_Button").transform.Find("StarCount").GetComponent<SpriteText>().Text);
		Assert.Equal("1/30", GameObject.Find("World_2_Button").transform.Find("StarCount").GetComponent<SpriteText>().Text);
	}

	[Theory]
	[InlineData(1, false, "Intro")]
	[InlineData(5, true, "Level_5")]
	[InlineData(5, false, "MainMenu")]
	public void J5_ALevelButtonLoadsItsLevelOnlyWhenUnlocked(int id, bool unlocked, string loaded)
	{
		// Level 1 is tapped without an unlock key, yet it still loads Intro. A locked level 5
		// keeps the menu scene.
		if (unlocked) PlayerPrefs.SetInt("Level_" + id + "_Unlock", 1);
		Load();
		Tap("PlayButton", "World_1_Button", "LevelButton_" + id);
		// The 1.2 seconds let the scene change finish. The tutorial count ends at 2 whenever a
		// level scene is entered, and stays at 0 otherwise.
		Engine.Run(1.2f);
		Assert.Equal(loaded, Application.loadedLevelName);
		Assert.Equal(loaded == "MainMenu" ? 0 : 2, PlayerPrefs.GetInt("TutorialViewCount", 0));
	}

	[Fact]
	public void J6_MusicAndSoundTogglesMuteAndAreShownOnTheNextStart()
	{
		Load();
		// Each toggle writes its mute key at once and stops the theme. Its analytics event carries
		// 0 for off, and Value reads the last such event.
		Tap("OptionsButton", "MusicToggle", "SfxToggle");
		Assert.Equal(1, PlayerPrefs.GetInt("MuteMusic"));
		Assert.Equal(1, PlayerPrefs.GetInt("MuteSfx"));
		Assert.False(GameObject.Find("Audio:  MainTheme").GetComponent<AudioSource>().isPlaying);
		Assert.Equal(0f, Value("Music"));
		Assert.Equal(0f, Value("SFX"));
		// A second Load stands for the next start, so the toggle states and the AudioManager flags
		// must come from the saved keys alone.
		Load();
		Assert.Equal("MusicOff", GameObject.Find("MusicToggle").GetComponent<UIStateToggleBtn>().StateName);
		Assert.Equal("SfxOff", GameObject.Find("SfxToggle").GetComponent<UIStateToggleBtn>().StateName);
		Assert.False(AudioManager.Instance.enableMusic);
		Assert.False(AudioManager.Instance.enableSFX);
	}

	[Fact]
	public void J7_LanguageToggleSwitchesEveryLabelAndSizeAtOnce()
	{
		PlayerPrefs.SetString("Language", "eng");
		// Unlocking level 21 opens world 3, as the world-opening test shows, so its button has the
		// WorldName label whose German size is checked.
		PlayerPrefs.SetInt("Level_21_Unlock", 1);
		Load();
		Tap("OptionsButton", "LanguageToggle");
		// One tap from "eng" gives "ger". Every label, the world-name size included, must change
		// within that same tap, with no frame run between.
		Assert.Equal("ger", PlayerPrefs.GetString("Language", ""));
		Assert.Equal(Xml("Play", "ger"), Text("PlayButtonText"));
		Assert.Equal(Xml("Back", "ger"), Text("BackButtonText"));
		Assert.Equal(0.6f, GameObject.Find("World_3_Button").transform.Find("WorldName").GetComponent<SpriteText>().characterSize);
	}

	[Fact]
	public void J7_LanguageCyclesFromTheSavedOneThroughAllSeven()
	{
		PlayerPrefs.SetString("Language", "tur");
		Load();
		// The toggle shows the saved language on start, before any tap.
		Assert.Equal("turkish", GameObject.Find("LanguageToggle").GetComponent<UIStateToggleBtn>().StateName);
		Tap("OptionsButton");
		string seen = "";
		// The order runs eng, ger, fre, spa, ita, bra, tur. Starting from tur, the first tap wraps
		// to eng and the seventh returns to tur.
		for (int i = 0; i < 7; i++)
		{
			Tap("LanguageToggle");
			seen += PlayerPrefs.GetString("Language", "") + " ";
		}
		Assert.Equal("eng ger fre spa ita bra tur ", seen);
	}

	[Fact]
	public void J8_CreditsScrollUntilReadThenBackStopsThem()
	{
		// The player is signed in so that finishing the credits can unlock the read-info
		// achievement at the game services.
		PlayGameServices.authenticate();
		Load();
		Vector3 start = GameObject.Find("CreditsText").transform.position;
		Tap("OptionsButton", "CreditsButton");
		Assert.Equal(State.Credits, Menu);
		Assert.True(Panel("CreditsPanel").IsShown);
		Assert.True(Sent("ActivateCredits"));
		// Holding Jump speeds the scroll, so ReadCredits is reached within the 5 second limit.
		// RunUntil returns false if it is not.
		HostInput.Press("Jump");
		Assert.True(Engine.RunUntil(() => PlayerPrefs.GetInt("ReadCredits", 0) == 1, 5f));
		HostInput.Release("Jump");
		Assert.Contains("YOUR_ACHIEVEMENT_ID_READ_INFO", PlayGameServices.Unlocked);
		// Back must dismiss the panel and also put the text back where it stood before the credits
		// opened.
		Tap("BackButton");
		Assert.Equal(State.Options, Menu);
		Assert.Equal("Dismiss Back", Panel("CreditsPanel").LastTransition);
		Assert.Equal(start, GameObject.Find("CreditsText").transform.position);
	}

	// The text scrolls 5 units a second, 15 while Jump is held, and follows a held pointer instead (0.4 screen up: 4 units).
	[Theory]
	[InlineData("", 2.5f)]
	[InlineData("jump", 7.5f)]
	[InlineData("drag", 4f)]
	public void J8_CreditsScrollFasterWhileJumpIsHeldAndFollowADrag(string input, float moved)
	{
		Load();
		Tap("OptionsButton", "CreditsButton");
		Transform text = GameObject.Find("CreditsText").transform;
		if (input == "jump") HostInput.Press("Jump");
		if (input == "drag")
		{
			// The pointer goes down at mid-screen and one step registers the press. It then moves
			// to 0.9 of the height, 0.4 screen above, while still held.
			HostInput.SetMouse(new Vector3(Screen.width / 2, Screen.height / 2, 0f), true);
			Engine.Step();
			HostInput.SetMouse(new Vector3(Screen.width / 2, Screen.height * 0.9f, 0f), true);
		}
		float y = text.position.y;
		Engine.Run(0.5f);
		// The third argument compares to one decimal place, so frame timing cannot fail the check.
		Assert.Equal(y + moved, text.position.y, 1);
	}

	[Fact]
	public void J9_ResetDeletesAllProgressButTheAdFreeFlagAndReloads()
	{
		// The ad-free flag is the one key that must survive the reset. The other two keys stand
		// for level and stone progress.
		PlayerPrefs.SetInt("HasUnlockedAdFreeMode", 1);
		PlayerPrefs.SetInt("Level_2_Unlock", 1);
		PlayerPrefs.SetInt("Level_1_BlueStoneCount", 9);
		Load();
		Tap("OptionsButton", "ResetButton");
		Assert.True(Panel("ResetPanel").IsShown);
		Tap("YesButton");
		Assert.True(Sent("ResetGame"));
		// Yes first puts the menu into LevelLoading. After the 1.2 second reload it comes back in
		// Default with the progress keys deleted.
		Assert.Equal(State.LevelLoading, Menu);
		Engine.Run(1.2f);
		Assert.Equal(State.Default, Menu);
		Assert.Equal(1, PlayerPrefs.GetInt("HasUnlockedAdFreeMode"));
		Assert.False(PlayerPrefs.HasKey("Level_2_Unlock"));
		Assert.False(PlayerPrefs.HasKey("Level_1_BlueStoneCount"));
	}

	[Fact]
	public void J9_NoReturnsToOptionsAndKeepsProgress()
	{
		PlayerPrefs.SetInt("Level_2_Unlock", 1);
		Load();
		Tap("OptionsButton", "ResetButton", "NoButton");
		Assert.Equal(State.Options, Menu);
		Assert.Equal("Dismiss Back", Panel("ResetPanel").LastTransition);
		Assert.Equal(1, PlayerPrefs.GetInt("Level_2_Unlock"));
	}

	[Fact]
	public void J10_EscapeOpensTheQuitPanelAndNoReturns()
	{
		Load();
		// An Escape tap is read during a frame, so 0.1 seconds are run before the state is
		// checked.
		HostInput.Tap("Escape");
		Engine.Run(0.1f);
		Assert.Equal(State.QuitGame, Menu);
		Assert.True(Panel("QuitPanel").IsShown);
		Tap("QuitNoButton");
		Assert.Equal(State.Default, Menu);
		Assert.Equal("Dismiss Back", Panel("QuitPanel").LastTransition);
		// Closing the quit panel brings the remove-ad panel back in.
		Assert.Equal("Bring In Forward", Panel("RemoveAdPanel").LastTransition);
		// The first Escape opens the quit panel again and the second closes it, so the menu ends
		// in Default and no quit is requested.
		HostInput.Tap("Escape");
		Engine.Run(0.1f);
		HostInput.Tap("Escape");
		Engine.Run(0.1f);
		Assert.Equal(State.Default, Menu);
		Assert.False(Engine.QuitRequested);
	}

	[Theory]
	[InlineData(false, true, 1)]
	[InlineData(false, false, 0)]
	[InlineData(true, true, 0)]
	public void J10_QuitYesShowsAReadyAdUnlessAdFreeThenQuits(bool adFree, bool adReady, int shown)
	{
		if (adFree) PlayerPrefs.SetInt("HasUnlockedAdFreeMode", 1);
		Load();
		// An interstitial for "QuitGame" is cached by the time the menu has loaded. Reset drops it
		// for the not-ready case.
		Assert.True(Chartboost.CBBinding.hasCachedInterstitial("QuitGame"));
		if (!adReady) Chartboost.CBBinding.Reset();
		HostInput.Tap("Escape");
		Engine.Run(0.1f);
		Tap("QuitYesButton");
		// Both ad networks are counted together. Exactly one ad shows only when the player is not
		// ad-free and an ad is cached, and the game quits in every case.
		Assert.Equal(shown, Chartboost.CBBinding.Shown.Count + AdMobAndroid.Shown.Count);
		Assert.True(Engine.QuitRequested);
	}

	[Theory]
	[InlineData(new[] { "PlayButton" }, State.Default)]
	[InlineData(new[] { "PlayButton", "World_1_Button" }, State.WorldSelection)]
	[InlineData(new[] { "OptionsButton" }, State.Default)]
	[InlineData(new[] { "OptionsButton", "CreditsButton" }, State.Options)]
	[InlineData(new[] { "OptionsButton", "ResetButton" }, State.Options)]
	[InlineData(new[] { "GalleryButton" }, State.Default)]
	[InlineData(new[] { "GalleryButton", "ImageGalleryButton" }, State.GallerySelection)]
	[InlineData(new[] { "GalleryButton", "AudioGalleryButton" }, State.GallerySelection)]
	[InlineData(new[] { "RemoveAdButton" }, State.Default)]
	public void J11_BackButtonAndEscapeWalkOneStateBack(string[] path, State target)
	{
		// Each path is walked twice from a fresh Load: once with the on-screen Back and once with
		// Escape. Both must land on the same target.
		Load();
		Tap(path);
		Tap("BackButton");
		Assert.Equal(target, Menu);
		Load();
		Tap(path);
		HostInput.Tap("Escape");
		Engine.Run(0.1f);
		Assert.Equal(target, Menu);
	}

	// Each button tapped in a state other than the one that gates it changes nothing.
	[Theory]
	[InlineData("PlayButton", "OptionsButton")]
	[InlineData("OptionsButton", "PlayButton")]
	[InlineData("GalleryButton", "OptionsButton")]
	[InlineData("AchievementButton", "OptionsButton")]
	[InlineData("RemoveAdButton", "OptionsButton")]
	[InlineData("CreditsButton", null)]
	[InlineData("ResetButton", null)]
	[InlineData("RestoreButton", null)]
	[InlineData("MusicToggle", null)]
	[InlineData("SfxToggle", null)]
	[InlineData("LanguageToggle", null)]
	[InlineData("World_1_Button", null)]
	[InlineData("LevelButton_1", "PlayButton")]
	[InlineData("YesButton", "OptionsButton")]
	[InlineData("NoButton", "OptionsButton")]
	[InlineData("QuitYesButton", null)]
	[InlineData("QuitNoButton", null)]
	[InlineData("ImageGalleryButton", null)]
	[InlineData("AudioGalleryButton", null)]
	[InlineData("ImageContent_1", "GalleryButton")]
	public void J11_EachButtonActsOnlyInItsMenuState(string button, string into)
	{
		// The first gallery image is unlocked so that ImageContent_1 has something to do if its
		// gate failed.
		PlayerPrefs.SetInt("SavedUnlockedImageItem", 1);
		Load();
		// Each button is tapped from a state that does not gate it: Default when into is null,
		// otherwise the state one tap leads to. LevelButton_1 is thus tried in world selection,
		// before any world is opened.
		if (into != null) Tap(into);
		// The 0.6 seconds let the panel transitions settle before the state is recorded.
		Engine.Run(0.6f);
		State before = Menu;
		int events = GA_Design.Events.Count;
		Tap(button);
		Assert.Equal(before, Menu);
		Assert.False(Played("ButtonClick"));
		Assert.Equal(events, GA_Design.Events.Count);
		// A wrongly acting button could start a scene load or a quit. Running 1.2 seconds gives
		// such a load time to happen, so the checks below would see it.
		Engine.Run(1.2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.False(Engine.QuitRequested);
	}

	[Fact]
	public void J12_GalleriesOpenAndAnUnlockedItemIsSent()
	{
		// Two images and one audio item are unlocked, so ImageContent_3 is the first locked image.
		PlayerPrefs.SetInt("SavedUnlockedImageItem", 2);
		PlayerPrefs.SetInt("SavedUnlockedAudioItem", 1);
		Load();
		Tap("GalleryButton");
		Assert.Equal(State.GallerySelection, Menu);
		Tap("ImageGalleryButton");
		Assert.Equal(State.ImageGallery, Menu);
		// Content items send zero-based names: ImageContent_2 sends "Image:1". The locked
		// ImageContent_3 only plays the error sound and sends nothing.
		Tap("ImageContent_2", "ImageContent_3");
		Assert.True(Sent("Image:1"));
		Assert.False(Sent("Image:2"));
		Assert.True(Played("ButtonError"));
		Tap("BackButton", "AudioGalleryButton");
		Assert.Equal(State.AudioGallery, Menu);
		Assert.True(Panel("AudioGalleryPanel").IsShown);
		Tap("AudioContent_1");
		Assert.True(Sent("Audio:0"));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void J13_AchievementButtonShowsTheListWhenSignedIn(bool signedIn)
	{
		if (signedIn) PlayGameServices.authenticate();
		Load();
		// Console output is captured so the test can see whether the achievement list was shown.
		// The finally block restores the console and quiet mode even if the tap throws, so later
		// tests are not affected.
		TextWriter was = System.Console.Out;
		StringWriter output = new StringWriter();
		Engine.Quiet = false;
		System.Console.SetOut(output);
		try { Tap("AchievementButton"); }
		finally { System.Console.SetOut(was); Engine.Quiet = true; }
		Assert.Equal(signedIn, output.ToString().Contains("Achievements unlocked"));
		Assert.True(Sent("ActivateAchievement"));
		Assert.Equal(State.Default, Menu);
	}

	[Fact]
	public void J14_RemoveAdPurchaseFailsWithTheStoresErrorAndAdsStay()
	{
		Load();
		Tap("RemoveAdButton");
		Assert.Equal(State.Purchasing, Menu);
		Assert.True(Panel("PurchasePanel").IsShown);
		// The store answers during the following frames. The fail text then replaces the start
		// text, and the localized fail message is followed by the store's error.
		Engine.Run(0.1f);
		GameObject fail = GameObject.Find("PurchaseFailText");
		Assert.True(fail.GetComponent<MeshRenderer>().enabled);
		Assert.False(GameObject.Find("PurchaseStartText").GetComponent<MeshRenderer>().enabled);
		Assert.StartsWith(Xml("PurchaseFail", "eng"), fail.GetComponent<SpriteText>().Text);
		Assert.Contains("Purchase of " + Sku + " failed", fail.GetComponent<SpriteText>().Text);
		Assert.Equal(0, PlayerPrefs.GetInt("HasUnlockedAdFreeMode", 0));
		Assert.NotNull(Object.FindObjectOfType(typeof(MainMenuShowAdManager)));
	}

	[Fact]
	public void J14_APaidPurchaseUnlocksAdFreeModeAndHidesTheButton()
	{
		Load();
		Tap("RemoveAdButton");
		// The success is raised by hand because nothing else in the test answers the purchase with
		// a paid result.
		GoogleIABManager.RaisePurchaseSucceeded(new GooglePurchase(Sku, Package, GooglePurchase.GooglePurchaseState.PURCHASED));   // the store's answer, as a paying account would get it
		Engine.Run(0.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("HasUnlockedAdFreeMode", 0));
		Assert.False(GameObject.Find("PurchaseFailText").GetComponent<MeshRenderer>().enabled);
		Assert.True(GameObject.Find("PurchaseSuccessText").GetComponent<MeshRenderer>().enabled);
		// The button is moved to y 1000 rather than destroyed, while the menu's ad manager is
		// removed.
		Assert.Equal(1000f, GameObject.Find("RemoveAdButton").transform.position.y);
		Assert.Null(Object.FindObjectOfType(typeof(MainMenuShowAdManager)));
	}

	[Theory]
	[InlineData(GooglePurchase.GooglePurchaseState.PURCHASED, 0, 1)]
	[InlineData(GooglePurchase.GooglePurchaseState.REFUNDED, 1, 0)]
	[InlineData(GooglePurchase.GooglePurchaseState.CANCELLED, 1, 0)]
	public void J15_RestoreReadsTheStoreAccount(GooglePurchase.GooglePurchaseState owned, int before, int after)
	{
		PlayerPrefs.SetInt("HasUnlockedAdFreeMode", before);
		Load();
		// The purchase is added to the account only after Load, so the start-up cannot have read
		// it. The check below confirms the flag is still unchanged before Restore.
		GoogleIAB.account.Add(new GooglePurchase(Sku, Package, owned));
		Assert.Equal(before, PlayerPrefs.GetInt("HasUnlockedAdFreeMode"));
		Tap("OptionsButton", "RestoreButton");
		Engine.Run(0.1f);
		// Restore follows the account both ways: a purchased item sets the flag to 1, while a
		// refunded or cancelled one clears a flag of 1 to 0.
		Assert.Equal(after, PlayerPrefs.GetInt("HasUnlockedAdFreeMode"));
	}

	[Fact]
	public void J37_GamepadAxesMoveTheHoverAndFire1Taps()
	{
		Load();
		// Holding the axis for one step and releasing it for another moves the hover one button
		// down, from Play to Options. Fire1 then taps it.
		HostInput.SetAxis("Vertical", -1f);
		Engine.Step();
		HostInput.SetAxis("Vertical", 0f);
		Engine.Step();
		HostInput.Tap("Fire1");
		Engine.Run(0.2f);
		Assert.Equal(State.Options, Menu);
		// Inside the options the hover starts on the music toggle, so a second Fire1 mutes the
		// music.
		HostInput.Tap("Fire1");
		Engine.Run(0.2f);
		Assert.Equal(1, PlayerPrefs.GetInt("MuteMusic", 0));
	}

	// Fire1 held: the release goes only to the button it went down on, not to the one a *Focus moved the hover to.
	[Theory]
	[InlineData(0, State.WorldSelection)]
	[InlineData(4, State.ResetGame)]
	public void J37_Fire1HeldActsOnTheButtonItWentDownOn(int optionsDown, State expected)
	{
		Load();
		// One push up puts the hover on Play. With 0, Fire1 taps Play and opens world selection.
		Stick(1f);
		if (optionsDown > 0)
		{
			// One push down reaches Options and Fire1 opens it. Four more pushes reach the reset
			// button, whose tap moves into ResetGame.
			Stick(-1f);
			Fire1(0.1f);
			for (int i = 0; i < optionsDown; i++) Stick(-1f);
		}
		Fire1(0.1f);
		Assert.Equal(expected, Menu);
	}

	/// <summary>
	/// One hover move: the axis is held for one step, then set to rest for one step, so each call
	/// gives a single edge.
	/// </summary>
	static void Stick(float vertical)
	{
		HostInput.SetAxis("Vertical", vertical);
		Engine.Step();
		HostInput.SetAxis("Vertical", 0f);
		Engine.Step();
	}

	/// <summary>
	/// Holds Fire1 for the given time, then runs 0.2 seconds after the release so the release is
	/// handled before any check.
	/// </summary>
	static void Fire1(float held)
	{
		HostInput.Press("Fire1");
		Engine.Run(held);
		HostInput.Release("Fire1");
		Engine.Run(0.2f);
	}

	[Fact]
	public void J38_LabelsShowTheSavedLanguage()
	{
		PlayerPrefs.SetString("Language", "fre");
		Load();
		Assert.Equal(Xml("Play", "fre"), Text("PlayButtonText"));
		Assert.Equal(Xml("QuitQuestion", "fre"), Text("QuitQuestionText"));
		Assert.Equal(Xml("World_1", "fre"), GameObject.Find("World_1_Button").transform.Find("WorldName").GetComponent<SpriteText>().Text);
		// The English check makes sure the French label really differs, so the checks above could
		// not pass on English text.
		Assert.NotEqual(Xml("Play", "eng"), Text("PlayButtonText"));
	}
}
