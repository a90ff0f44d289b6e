/*
 * Keeps its object across scene loads, then destroys it two seconds after the "MainMenu" scene
 * loads.
 */
using UnityEngine;

public class PreLoadDontDestroyOnLoad : MonoBehaviour {
	
	
	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
	}			
	
	
	void OnLevelWasLoaded()
	{		
		if(Application.loadedLevelName == "MainMenu")
		{
			Destroy(this.gameObject, 2f);
		}
	}
	
}
