/*
 * Starts the main theme through the AudioManager singleton at quarter volume and sets the child
 * AudioSource to loop. When MainMenuManager announces a level load, it asks AudioManager to
 * cross-fade.
 */
using UnityEngine;

public class MainMenuMusic : MonoBehaviour {

	public AudioClip mainTheme;
	private AudioSource _audioSource;
	private float _musicVolume = 0.25f;

	private void OnEnable()
	{
		MainMenuManager.OnLoadLevel += LoadLevel;
	}
	
	private void OnDisable()
	{
		MainMenuManager.OnLoadLevel -= LoadLevel;
	}

	private void Start () 
	{
		UnitySingleton<AudioManager>.Instance.PlayMusic(mainTheme, SoundType.Music, _musicVolume, false);
		// Needs an AudioSource on this object or a child; with none, the next line throws.
		_audioSource = GetComponentInChildren<AudioSource>();
		_audioSource.loop = true;
	}

	private void LoadLevel()
	{
		UnitySingleton<AudioManager>.Instance.CrossFade(false, true, 1, 0);
	}
}
