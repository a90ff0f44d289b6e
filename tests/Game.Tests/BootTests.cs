using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void J1_BootsToTheMenuAndSetsTheLanguage()
	{
		Engine.Language = SystemLanguage.German;
		Engine.LoadScene("PreLoading");
		Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "MainMenu", 10f));
		Assert.Equal("ger", PlayerPrefs.GetString("Language", ""));
		Assert.Equal(1, PlayGameServicesRecords());
		Assert.Empty(Engine.Exceptions);
	}

	static int PlayGameServicesRecords() { return PlayGameServices.isSignedIn() ? 1 : 0; }
}
