/*
 * Passes the application's pause state to CBBinding, and each frame checks for an Escape key or
 * button press to forward as a back press.
 */
using UnityEngine;
using Chartboost;

public class ChartboostLifeCycle : MonoBehaviour {
	
	void OnDisable () 
	{
	}
	
	void OnApplicationPause(bool paused)
	{
		CBBinding.pause( paused );
	}
	
	void Update()
	{
		if( Input.GetKeyUp( KeyCode.Escape ) || Input.GetButtonDown( "Escape" ) )
		{
			if (CBBinding.onBackPressed())
			{
				return;
			}
		}
	}

}
