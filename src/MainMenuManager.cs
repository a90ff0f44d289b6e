/*
 * Carries out the main menu's scene-level actions: totalling blue stones at Awake, loading a
 * chosen level, reloading the menu after a reset, opening achievements and quitting. Quitting is
 * coordinated with MainMenuShowAdManager, which also reacts to the quit-yes button. If that
 * manager raises OnQuitTheGame, this class leaves the actual quit to that manager's OnCloseTheGame
 * event.
 */
using UnityEngine;
using System.Collections;

public class MainMenuManager : UnitySingleton<MainMenuManager>
{
	public int maxBlueStoneCount;
	public int maxMedallionCount = 120;
	private bool showingAdWhileQuit;
	
	public static event System.Action OnLoadLevel;

	private void Awake()
	{
		int blueStoneCount = 0;
		string levelName = "Level_";
		
		// Covers Level_1 through Level_40; the total is also stored under MaxBlueStoneCount.
		for(int i = 1; i < 41; i++)
		{
			blueStoneCount += LoadObjectiveXMLData.LoadFromXml(levelName + i.ToString(),"blueStone");
		}
		
		maxBlueStoneCount = blueStoneCount;
		
		PlayerPrefs.SetInt("MaxBlueStoneCount",maxBlueStoneCount);
	}

	private void OnEnable()
	{
		LevelButtonControl.OnLoadSelectedLevel += LoadSelectedLevel;
		YesButtonControl.OnPressYesButton += RestartLevel;
		AchievementButonControl.OnPressAchievementButton += CallGameCenterPanel;
		QuitYesButtonControl.OnPressQuitYesButton += QuitGame;
		
		MainMenuShowAdManager.OnQuitTheGame += QuittingTheGame;
		MainMenuShowAdManager.OnCloseTheGame += Quit;
	}
	
	private void OnDisable()
	{
		LevelButtonControl.OnLoadSelectedLevel -= LoadSelectedLevel;
		YesButtonControl.OnPressYesButton -= RestartLevel;
		AchievementButonControl.OnPressAchievementButton -= CallGameCenterPanel;
		QuitYesButtonControl.OnPressQuitYesButton -= QuitGame;
		
		MainMenuShowAdManager.OnQuitTheGame -= QuittingTheGame;
		MainMenuShowAdManager.OnCloseTheGame -= Quit;
	}

	private void LoadSelectedLevel(int levelId)
	{
		if(OnLoadLevel != null)
			OnLoadLevel();
		
		// A level id of 1, or any id below 1, loads the Intro scene; an id of 7 loads Level_7.
		string levelName = levelId > 1 ? "Level_" + levelId.ToString() : "Intro";
		StartCoroutine(LoadLevelCoroutine(levelName));

		PlayerPrefs.SetInt("TutorialViewCount",2);
	}

	private IEnumerator LoadLevelCoroutine(string levelName)
	{
		// OnLoadLevel listeners get this one-second window before the scene changes.
		yield return new WaitForSeconds(1);
		Application.LoadLevel(levelName);
	}

	private void RestartLevel()
	{
		int hasUnlockedAdFreeID = PlayerPrefs.GetInt("HasUnlockedAdFreeMode",0);
		
		// Wipes all saved progress but carries the ad-free flag over, then reloads the menu.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("HasUnlockedAdFreeMode", hasUnlockedAdFreeID);

		if(OnLoadLevel != null)
			OnLoadLevel();

		StartCoroutine(LoadLevelCoroutine("MainMenu"));
	}

	private void Quit()
	{
		Application.Quit();
	}

	private void QuitGame()
	{
		StartCoroutine("QuitGameCoroutine");
	}

	private void QuittingTheGame()
	{
		showingAdWhileQuit = true;
	}

	public void OpenUrl(string url)
	{
		Application.OpenURL(url);
	}

	private void CallGameCenterPanel()
	{
		if(PlayGameServices.isSignedIn())
			PlayGameServices.showAchievements();
	}

	private IEnumerator QuitGameCoroutine()
	{
		// The three-frame wait lets OnQuitTheGame set showingAdWhileQuit; when that manager is
		// gone, for example in ad-free mode, this coroutine quits by itself.
		for(int i = 0; i < 3; i++)
		{
			yield return null;
		}
		
		if(!showingAdWhileQuit)
		{
			Quit();
		}
	}
}
