using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

public class BootTests : GameTest
{
	// PreLoading → Loading → MainMenu: the language from the system, the ad plugins initialised, the player
	// signed in, and the kept start-up objects gone 2 s after the menu loads.
	[Fact]
	public void J1_BootsToTheMenuAndSetsTheLanguage()
	{
		Engine.Language = SystemLanguage.German;
		Engine.LoadScene("PreLoading");
		Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "MainMenu", 10f));
		Assert.Equal("ger", PlayerPrefs.GetString("Language", ""));
		Assert.NotNull(Chartboost.CBBinding.AppId);
		Assert.True(PlayGameServices.isSignedIn());
		GameObject kept = GameObject.Find("PreLoadManagers");
		Assert.True(kept != null);
		Engine.Run(2.1f);
		Assert.True(kept == null);
		Assert.Empty(Engine.Exceptions);
	}

	// A language the game has no texts for falls back to English; a saved one is kept.
	[Theory]
	[InlineData(SystemLanguage.Turkish, null, "tur")]
	[InlineData((SystemLanguage)99, null, "eng")]
	[InlineData(SystemLanguage.French, "ita", "ita")]
	public void J1_LanguageOnFirstStart(SystemLanguage system, string saved, string expected)
	{
		Engine.Language = system;
		if (saved != null) PlayerPrefs.SetString("Language", saved);
		Engine.LoadScene("Loading");
		Assert.Equal(expected, PlayerPrefs.GetString("Language", ""));
	}
}
