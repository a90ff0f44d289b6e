/*
 * Drives the pause toggle button. A tap pauses or unpauses through the GUI manager and flips the
 * button's toggle state, but after the player dies or the level ends a tap only resets that state.
 * A character reset makes taps work again. Once the screen wipe has finished, pause events keep
 * the toggle state in step with the pause state. A connected joystick disables the button's
 * collider.
 */
using UnityEngine;

public class PauseButtonControl : MonoBehaviour 
{	
	private UIStateToggleBtn _pauseButton;
	
	private bool _wipeFinished;
	
	private bool _isGameRunning = true;
	
	
	private void Awake()
	{
		_pauseButton = GetComponent<UIStateToggleBtn>();
	}	
	
	
	private void OnEnable()
	{
		DeathTrigger.OnPlayerIsDead += GameEnd;
		GameManager.OnResetCharacter += GameResume;
		
		EndOfLevelTrigger.OnEndOfLevel += GameEnd;
		
		ResumeButtonControl.OnTapResumeButton += ResumeButtonPressed;
		
		GuiManager.OnPauseTheGame += GamePaused;
		
		PlayerInput.OnConnectedJoystick += JoystickConnected;
		
		ScreenWipe.OnFinishWipeAnimation += WipeAnimationFinish;
	}
	
	
	
	private void OnDisable()
	{
		DeathTrigger.OnPlayerIsDead -= GameEnd;
		GameManager.OnResetCharacter -= GameResume;
		
		EndOfLevelTrigger.OnEndOfLevel -= GameEnd;
		
		ResumeButtonControl.OnTapResumeButton -= ResumeButtonPressed;
		
		GuiManager.OnPauseTheGame -= GamePaused;
		
		PlayerInput.OnConnectedJoystick -= JoystickConnected;
		
		ScreenWipe.OnFinishWipeAnimation -= WipeAnimationFinish;
	}
	
	
	private void Start()
	{				
		IUIObject obj = (IUIObject) GetComponent(typeof(IUIObject));
		obj.AddInputDelegate(this.PauseButtonDelegate);		
		
		_isGameRunning = true;
	}
	

	private void OnApplicationPause(bool pause)
	{
	}
	
	
	
	private void PauseButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{			
			if(_isGameRunning)
			{			

			   if(!UnitySingleton<GuiManager>.Instance.paused)
			   {
				  UnitySingleton<GuiManager>.Instance.PauseGame();
				  _pauseButton.SetToggleState(0);
			   }
			   else if(UnitySingleton<GuiManager>.Instance.paused)
			   {
				  UnitySingleton<GuiManager>.Instance.UnPauseGame();
				  _pauseButton.SetToggleState(1);
			   }				
			}
			else
			{
				// The game is not running, so the pause state is left unchanged and the button is
				// only set back to state 1.
				_pauseButton.SetToggleState(1);
			}			
		}
	}
	
	
	private void GameEnd()
	{		
		_isGameRunning = false;
	}
	
	private void GameResume()
	{
		_isGameRunning = true;
	}
	

	
	
	
	private void ResumeButtonPressed()
	{
		_pauseButton.SetToggleState(0);
	}
	
	
	
	
	
	private void GamePaused(bool paused)
	{
		// Pause events are ignored until the screen wipe has finished.
		if(_wipeFinished)
		{	
		   // Unpaused while showing "Play" moves the toggle to state 0; paused while showing
		   // "Pause" moves it to state 1.
		   if(!paused && _pauseButton.StateName == "Play")
		   {
				_pauseButton.SetToggleState(0);
		   }
		   else if(paused && _pauseButton.StateName == "Pause")	
		   {
				_pauseButton.SetToggleState(1);
		   }	
		}

	}
	
	
	
	private void WipeAnimationFinish()
	{
		_wipeFinished = true;
	}
	
	
	private void JoystickConnected(bool connected)
	{
		collider.enabled = !connected;
	}
	
	
}
