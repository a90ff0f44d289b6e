/*
 * Turns the end-of-game animation event into OnLoadMainMenu for listeners, then loads the main
 * menu one second later, about the length of the end-music fade.
 */
using UnityEngine;
using System.Collections;

public class TheEndManager : MonoBehaviour
{
	public static event System.Action OnLoadMainMenu;

	private void OnEnable()
	{
		TheEndAnimationEvents.OnEndOfGame += LoadMainMenu;
	}
	
	private void OnDisable()
	{
		TheEndAnimationEvents.OnEndOfGame -= LoadMainMenu;
	}

	private void LoadMainMenu()
	{
		if(OnLoadMainMenu != null)
			OnLoadMainMenu();

		StartCoroutine("LoadMenu");
	}

	private IEnumerator LoadMenu()
	{
		yield return new WaitForSeconds(1.0f);

		Application.LoadLevel("MainMenu");
	}
}
