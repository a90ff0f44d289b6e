/*
 * Loads the Intro and TheEnd scenes and steps the engine's clock, checking at set moments which UI
 * panels have come in or gone, whether audio plays, which analytics events and PlayerPrefs flags
 * were written, and which scene loads next. The times given to Engine.Run add up, so each
 * assertion is tied to a moment counted from the load or from the skip input.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

public class IntroEndTests : GameTest
{
	// Skip while the opening wipe still runs: that wipe ends open and no second wipe shrinks the shape behind it;
	// Level_1 loads 1 s after the tap.
	[Fact]
	public void J2_SkipDuringTheOpeningWipeLeavesThatWipeAlone()
	{
		Engine.LoadScene("Intro");
		Engine.Run(0.3f);
		Kit.Tap(GameObject.Find("SkipButton"));
		Engine.Run(0.8f);
		// 0.8 s after the tap, still short of the 1 s load delay, the shape has its full scale, so
		// no closing wipe has shrunk it.
		Assert.Equal(Vector3.one, GameObject.Find("WipeManager").transform.Find("WipeShape").localScale);
		// The 0.8 s already run plus this 0.3 s window covers the 1 s delay after the tap.
		Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "Level_1", 0.3f));
	}

	[Fact]
	public void J2_TheStoryShowsTheSubtitlesAndLoadsLevel1()
	{
		PlayerPrefs.SetInt("MaxBlueStoneCount", 60);   // written by the menu the intro is entered from
		Engine.LoadScene("Intro");
		Engine.Run(1.2f);
		Assert.Equal("Bring In Back", Panel("IntroPanel_1").LastTransition);
		Assert.Null(Panel("IntroPanel_2").LastTransition);
		Assert.True(GameObject.Find("IntroAudio").GetComponent<AudioSource>().isPlaying);
		// 6.2 s after the load, the first subtitle panel has gone and the second has come in.
		Engine.Run(5f);
		Assert.Equal("Dismiss Back", Panel("IntroPanel_1").LastTransition);
		Assert.Equal("Bring In Back", Panel("IntroPanel_2").LastTransition);
		// At 19 s the fourth panel is in and the scene is still Intro, and Level_1 must follow
		// within 4 s more.
		Engine.Run(12.8f);
		Assert.Equal("Bring In Back", Panel("IntroPanel_4").LastTransition);
		Assert.Equal("Intro", Application.loadedLevelName);
		Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "Level_1", 4f));
		// A story that runs to its end sends the event with 0, as Joy Y and Escape do below, and
		// only the Skip button sends 1.
		Assert.Equal(0f, GA_Design.Events.Single(e => e.name == "SkipButtonPressed").value);
		Assert.Equal(1, PlayerPrefs.GetInt("HasSeenIntro"));
		Assert.Empty(Engine.Exceptions);
	}

	// Skip, Joy Y and Escape each end the story: music fades, the wipe shrinks, Level_1 loads 1 s later.
	[Theory]
	[InlineData("Skip", 1f)]
	[InlineData("Joy Y", 0f)]
	[InlineData("Escape", 0f)]
	public void J2_SkipJoyYOrEscapeLoadLevel1(string how, float skipValue)
	{
		Engine.LoadScene("Intro");
		Engine.Run(2f);
		if (how == "Skip") Kit.Tap(GameObject.Find("SkipButton"));
		else if (how == "Escape") HostInput.PressKey(KeyCode.Escape);
		else HostInput.Tap(how);
		// 0.9 s is under the 1 s delay, so the fade and the wipe are checked while the scene is
		// still Intro.
		Engine.Run(0.9f);
		Assert.True(GameObject.Find("IntroAudio").GetComponent<AudioSource>().volume < 0.4f);
		Assert.True(GameObject.Find("WipeManager").transform.Find("WipeShape").gameObject.activeSelf);
		Assert.Equal("Intro", Application.loadedLevelName);
		Engine.Run(0.2f);
		Assert.Equal("Level_1", Application.loadedLevelName);
		Assert.Equal(skipValue, GA_Design.Events.Single(e => e.name == "SkipButtonPressed").value);
	}

	[Fact]
	public void J3_TheEndBreaksTheCageBringsThePanelAndLoadsTheMenu()
	{
		Engine.LoadScene("TheEnd");
		Engine.Run(2.1f);
		Assert.True(GameObject.Find("Cage").GetComponent<ParticleSystem>().isPlaying);
		Assert.Null(Panel("TheEndPanel").LastTransition);
		Assert.True(GameObject.Find("TheEndAudio").GetComponent<AudioSource>().isPlaying);
		Engine.Run(2f);
		Assert.Equal("Bring In Back", Panel("TheEndPanel").LastTransition);
		Assert.Equal(1, Events("GameComplete"));
		Assert.Equal(1, PlayerPrefs.GetInt("HasFinishBefore"));
		// By 10.1 s, CBBinding has recorded exactly one showing, under TheEnd.
		Engine.Run(6f);
		Assert.Equal(new[] { "TheEnd" }, Chartboost.CBBinding.Shown);
		Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "MainMenu", 1.5f));
		Assert.Empty(Engine.Exceptions);
	}

	// MuteMusic keeps the story's music off; a second showing sends no first-time event.
	[Theory]
	[InlineData("Intro", "IntroAudio", "HasSeenIntro", "SkipButtonPressed")]
	[InlineData("TheEnd", "TheEndAudio", "HasFinishBefore", "GameComplete")]
	public void J2_J3_MutedAndSeenBefore_NoMusicNoFirstTimeEvent(string scene, string audio, string flag, string evt)
	{
		PlayerPrefs.SetInt("MuteMusic", 1);
		PlayerPrefs.SetInt(flag, 1);
		Engine.LoadScene(scene);
		Engine.Run(2f);
		Assert.False(GameObject.Find(audio).GetComponent<AudioSource>().isPlaying);
		// 23 s in all outlasts both stories, so a changed scene shows that each still ends on its
		// own with the music muted.
		Engine.Run(21f);
		Assert.Equal(0, Events(evt));
		Assert.NotEqual(scene, Application.loadedLevelName);
	}
}
