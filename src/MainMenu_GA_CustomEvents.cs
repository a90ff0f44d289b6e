using UnityEngine;

public class MainMenu_GA_CustomEvents : MonoBehaviour {

	private  float  _startTime;
	private  float  _elapsedTime;

	void Awake () {
		_startTime = Time.time;
	}

	//----------- Register Events and Actions -----------//
	void OnEnable () {
		// event
		// GalleryContentControl - _onClickImageContent;
		GalleryContentControl.OnClickImageContent += ClickImageContentButton;
		
		//action
		// AchievementButonControl - _onPressAchievementButton
		AchievementButonControl.OnPressAchievementButton += ActivateAchievementPanel;
		// CreditsButtonControl - _onPressCreditsButton
		CreditsButtonControl.OnPressCreditsButton += CreditsButtonActivated;
		// LevelButtonControl - _onLoadSelectedLevel
		LevelButtonControl.OnLoadSelectedLevel += LoadLevel;
		// YesButtonControl - _onPressYesButton
		YesButtonControl.OnPressYesButton += ResetGame;
		// SfxOnOffControl - _onEnableSfx
		SfxOnOffControl.OnEnableSfx += SfxState;
		// MusicOnOffControl - _onEnableMusic
		MusicOnOffControl.OnEnableMusic += MusicState;
	}
	
	//----------- Un-Register Events and Actions -----------//
	void OnDisable () {
		// event
		// GalleryContentControl - _onClickImageContent;
		GalleryContentControl.OnClickImageContent -= ClickImageContentButton;
		
		//action
		// AchievementButonControl - _onPressAchievementButton
		AchievementButonControl.OnPressAchievementButton -= ActivateAchievementPanel;
		// CreditsButtonControl - _onPressCreditsButton
		CreditsButtonControl.OnPressCreditsButton -= CreditsButtonActivated;
		// LevelButtonControl - _onLoadSelectedLevel
		LevelButtonControl.OnLoadSelectedLevel -= LoadLevel;
		// YesButtonControl - _onPressYesButton
		YesButtonControl.OnPressYesButton -= ResetGame;
		// SfxOnOffControl - _onEnableSfx
		SfxOnOffControl.OnEnableSfx -= SfxState;
		// MusicOnOffControl - _onEnableMusic
		MusicOnOffControl.OnEnableMusic -= MusicState;
	}

	//----------- Event and Action Methods Starting Point-----------//
	
	// GalleryContentControl - _onClickImageContent
	void ClickImageContentButton(string buttonType, int id) {
		GA.API.Design.NewEvent(buttonType.ToString() + ":" + id.ToString());
	}
	
	// AchievementButonControl - _onPressAchievementButton
	void ActivateAchievementPanel() {
		GA.API.Design.NewEvent("ActivateAchievement");
	}

	
	// CreditsButtonControl - _onPressCreditsButton
	void CreditsButtonActivated() {
		GA.API.Design.NewEvent("ActivateCredits");
	}
	
	// LevelButtonControl - _onLoadSelectedLevel
	void LoadLevel(int levelId) {
		_elapsedTime = Time.time - _startTime;
		GA.API.Design.NewEvent("ElapsedTime", _elapsedTime);

		string lang = PlayerPrefs.GetString ("Language", "eng");
		GA.API.Design.NewEvent("Language:" + lang);
	}

	// YesButtonControl - _onPressYesButton
	void ResetGame() {
		GA.API.Design.NewEvent("ResetGame");
	}
	
	// SfxOnOffControl - _onEnableSfx
	void SfxState(bool isEnable) {
		float isEnableFloat = isEnable ? 1f : 0f;
		GA.API.Design.NewEvent("SFX", isEnableFloat);
	}
	
	// MusicOnOffControl - _onEnableMusic
	void MusicState(bool isEnable) {
		float isEnableFloat = isEnable ? 1f : 0f;
		GA.API.Design.NewEvent("Music", isEnableFloat);
	}
}
