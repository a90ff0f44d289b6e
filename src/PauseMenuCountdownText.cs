/*
 * Runs a 3-2-1 countdown on unpause and raises OnFinishCoutdown when it ends. Pausing again stops
 * the countdown and raises the event at once.
 */
using UnityEngine;
using System.Collections;

public class PauseMenuCountdownText : MonoBehaviour 
{
	private SpriteText _text;
	
	
	//Event triggered after countdown
	public static event System.Action OnFinishCoutdown;
	
	
	private void Awake()
	{
		_text = GetComponent<SpriteText>();
	}	
	
	
	private void OnEnable()
	{
		GuiManager.OnPauseTheGame += Pause;		
	}	
	
	
	
	private void OnDisable()
	{
		GuiManager.OnPauseTheGame -= Pause;		
	}	
	
	
	private void Pause(bool pause)
	{
		if(!pause)
		{
		   StartCoroutine("CountDown");
		}
		else
		{
			StopCoroutine("CountDown");
			
			if(OnFinishCoutdown != null) OnFinishCoutdown();			
		}
	}
	

	private IEnumerator CountDown()
	{
		// Uses real time, so the countdown keeps running even with a zero time scale.
		float _currentTime = Time.realtimeSinceStartup;
		float _t = 0;
		float _duration = 1.26f;
		
		float _firstPoint = _duration/3;
		// With 1.26s, "2" appears after 0.42s and "1" after 0.84s.
		float _secondPoint = _duration/3*2;
		
		bool _printed_2 = false;
		bool _printed_1 = false;
		
		if(UnitySingleton<GameManager>.Instance.levelHasStarted)
	    {
			_text.Text = "3";
			
		  while(_t < _duration)
		  {
			  _t = (Time.realtimeSinceStartup - _currentTime);
			  
			  if(_t > _firstPoint && !_printed_2)
			  {
				 _printed_2 = true;
				 _text.Text = "2";
			  }				  
			  else if(_t > _secondPoint && !_printed_1)
			  {
				_printed_1 = true;
				_text.Text = "1";
			  }
			  
			 yield return null;
		   }
		  if(OnFinishCoutdown != null) OnFinishCoutdown();			
	    }
		
		// Runs even when the level has not started, in which case the countdown is skipped.
		UnitySingleton<GuiManager>.Instance.FinishCountdown();
	}
}
