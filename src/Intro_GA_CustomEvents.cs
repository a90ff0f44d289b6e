using UnityEngine;

public class Intro_GA_CustomEvents : MonoBehaviour
{
	private bool _hasSkipped;
	private bool _hasSeenIntro;

	private void Awake()
	{
		_hasSeenIntro = PlayerPrefs.GetInt("HasSeenIntro",0) == 0 ? false : true;
	}
	
	private void OnEnable()
	{
		SkipButtonControl.OnPressSkipButton += SkipButtonPressed;
		IntroManager.OnLoadFirstLevel += LoadFirstLevel;
	}
	
	private void OnDisable()
	{
		SkipButtonControl.OnPressSkipButton -= SkipButtonPressed;
		IntroManager.OnLoadFirstLevel -= LoadFirstLevel;
	}

	private void SkipButtonPressed()
	{
		if(!_hasSeenIntro)
		{
			_hasSkipped = true;

			#if !DEBUG_MODE
			GA.API.Design.NewEvent("SkipButtonPressed",1);
			#endif
		}
	}

	private void LoadFirstLevel()
	{
		if(!_hasSeenIntro)
		{
			if(!_hasSkipped)
			{
				#if !DEBUG_MODE
				GA.API.Design.NewEvent("SkipButtonPressed",0);
				#endif
			}

			_hasSeenIntro = true;
			
			PlayerPrefs.SetInt("HasSeenIntro",1);
		}
	}
}
