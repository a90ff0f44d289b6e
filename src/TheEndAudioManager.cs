/*
 * Plays the end-scene clip once on an added AudioSource when the MuteMusic preference is 0. It
 * fades the clip out when TheEndManager announces the return to the main menu.
 */
using UnityEngine;
using System.Collections;

public class TheEndAudioManager : MonoBehaviour
{
	public AudioClip _introClip;
	private AudioSource _source;
	private bool _isPlaying;
	private bool _enableMusic;

	private void Awake()
	{
		int muteMusic = PlayerPrefs.GetInt("MuteMusic");
		_enableMusic = muteMusic == 0 ? true : false;
	
		_source = gameObject.AddComponent<AudioSource>();
		_source.clip = _introClip;
	}

	private void OnEnable()
	{
		TheEndManager.OnLoadMainMenu += LoadMainMenu;
	}
	
	private void OnDisable()
	{
		TheEndManager.OnLoadMainMenu -= LoadMainMenu;
	}

	private void Update()
	{
		if(!_isPlaying && _enableMusic)
		{
			_isPlaying = true;
			_source.Play();
		}
	}

	private void LoadMainMenu()
	{
		if(_enableMusic)
			StartCoroutine("FadeOutMuisc");
	}
	
	private IEnumerator FadeOutMuisc()
	{
		float _t = 1;
		
		while(_t > 0)
		{
			// Volume falls from 1 by each frame's time, so the fade takes about one second; at 60
			// fps that is about 60 frames.
			_t -= Time.deltaTime;
			_source.volume = _t;
			yield return null;
		}
	}
}
