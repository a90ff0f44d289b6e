/*
 * Keeps this object across scene loads until MainMenu loads, then destroys it two seconds later.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour 
{
	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	private void OnLevelWasLoaded()
	{
		if(Application.loadedLevelName == "MainMenu")
		{
			Destroy(gameObject, 2.0f);
		}
	}
}
