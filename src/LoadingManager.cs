/*
 * Loads the MainMenu scene one frame after this scene starts.
 */
using UnityEngine;
using System.Collections;

public class LoadingManager : MonoBehaviour
{
	private void Start()
	{
		StartCoroutine(LoadLevel());
	}

	private IEnumerator LoadLevel()
	{
		yield return null;
		Application.LoadLevel("MainMenu");
	}
}
