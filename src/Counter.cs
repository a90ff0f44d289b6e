/*
 * Once GameManager raises its start-to-run event, shows GameManager's passedTime as MM:SS every
 * frame; before that, the text is left unchanged.
 */
using UnityEngine;

public class Counter : MonoBehaviour 
{
	private SpriteText    	_spriteText;    
    
    private float       	_elapsedTimeSeconds;
    private int         	_roundedSeconds;
    private int         	_txtSeconds;
    private int         	_txtMinutes;

    private bool        	_canCountDown;

   	private void Awake()
   	{
   		_spriteText 		= GetComponent<SpriteText>();
   	}

   	private void OnEnable()
   	{
   		GameManager.OnStartToRun 		+= StartToRun;
   	} 

   	private void OnDisable()
   	{
   		GameManager.OnStartToRun 		-= StartToRun;
   	}

    private void Update()
    {
        if(_canCountDown)
        {
            _elapsedTimeSeconds     	= GameManager.Instance.passedTime;
            
            // The floor gives the whole seconds elapsed. For example, 61.3 gives 61, shown as 01:01.
            _roundedSeconds 			= Mathf.FloorToInt(_elapsedTimeSeconds);
            
            _txtSeconds             	= _roundedSeconds % 60;
            _txtMinutes             	= _roundedSeconds / 60;
   
            _spriteText.Text			= string.Format("{0:00}:{1:00}", _txtMinutes, _txtSeconds);
        }
 	}

 	private void StartToRun()
 	{
 		_canCountDown		= true;
 	}
}
