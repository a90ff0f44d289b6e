using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : UnitySingleton<AudioManager> {

	private class ClipInfo {
		public AudioSource source  { get; set; }
		public float	   defaultVolume { get; set; }
	}

	#region Delegates
	public static event System.Action<bool> OnMusicStop;
	public static event System.Action<bool> OnSFXStop;
	#endregion

	#region Variables
	public bool							    enableSFX  	 = true;
	public bool							    enableMusic  = true;
	
	private List<ClipInfo> 					_activeSFX 	 = new List<ClipInfo>();
	private int							    _maxSFXCount = 13;
	private AudioSource 				    _activeMusic;
	private AudioSource 				    _activeMusicOver;
	private AudioSource 				    _activeMusicSFX;
	private SoundType					    _soundType;
	private float						    _musicMultiplier 	= 1.0f;
	private float 						    _musicOverMultiplier;
	private float						    _volumeActiveMusic; // After fading out, this variable is used to set the active music's volume to its original value.
	private bool							_isMusicOverActive;
	#endregion

	#region Private Methods
	private void Awake() {

		_activeSFX = new List<ClipInfo>();

		transform.parent = GameObject.Find("MANAGERS").transform;
		transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

		_activeSFX = new List<ClipInfo>();
		_activeMusic = null;
		_activeMusicOver = null;

		// Set the ON/OFF values for music and sfx

		int m_muteMusic = UnityEngine.PlayerPrefs.GetInt("MuteMusic", 0);
		enableMusic = m_muteMusic == 0 ? true : false;

		int m_muteSfx = UnityEngine.PlayerPrefs.GetInt("MuteSfx", 0);
		enableSFX = m_muteSfx == 0 ? true : false;

		return;
	}

	private void OnEnable () {
		DeathTrigger.OnPlayerIsDead	   	   += Death;
		GameManager.OnResetCharacter	   += Reset;
		MusicOnOffControl.OnEnableMusic    += EnableMusic;
		SfxOnOffControl.OnEnableSfx        += EnableSfx;

		return;
	}

	private void OnDisable () {
		DeathTrigger.OnPlayerIsDead        -= Death;
		GameManager.OnResetCharacter	   -= Reset;
		MusicOnOffControl.OnEnableMusic    -= EnableMusic;
		SfxOnOffControl.OnEnableSfx        -= EnableSfx;

		return;
	}

	private void Start () {
		_volumeActiveMusic = _activeMusic.volume; // Save the original volume value.

		return;
	}

	private void Update () {
		#if UNITY_EDITOR || UNITY_STANDALONE_WIN
			ChangeSettings(); 
		#endif

		UpdateActiveAudio();

		return;
	}

	// Play a sound effect and keep track of it.
	public AudioSource PlaySFX(AudioClip clip, SoundType type, float volume, float pitchRate = 1.0f, bool destroy = true) {
		AudioSource source = Play(clip, type, volume, pitchRate, enableSFX, destroy);
		_activeSFX.Add(new ClipInfo { source = source, defaultVolume = volume });

		return source;
	}

	// Play a music clip and remember it as the active source of its type.
	public AudioSource PlayMusic(AudioClip clip, SoundType type, float volume, bool destroy = true) {
		float pitchRate = 1.0f;
		AudioSource source = Play(clip, type, volume, pitchRate, enableMusic, destroy);

		if (type == SoundType.Music) {
			_activeMusic = source;
		} else if (type == SoundType.MusicOver) {
			_activeMusicOver = source;
		} else if (type == SoundType.MusicSFX) {
			_activeMusicSFX = source;
		}

		return source;
	}

	// Play a sound effect on a 3d object and keep track of it.
	public AudioSource PlaySFX3d(AudioClip music, Transform emitter, float volume, bool oneShot = false) {
		AudioSource source = PlayLoop(music, emitter, volume, oneShot, enableSFX);
		_activeSFX.Add(new ClipInfo { source = source, defaultVolume = volume });

		return source;
	}

	// Fade out the current music and optionally fade in the other one.
	public void CrossFade(bool crossFade, bool fadeOutTheMusic, float duration, float targetVolume = 1.0f) {
		AudioSource fadeOutSource = _activeMusic;
		AudioSource fadeInSource;

		if (_activeMusicOver != null) {
			fadeInSource = _activeMusicOver;
		} else {
			fadeInSource = _activeMusicSFX;
		}

		_isMusicOverActive = fadeOutTheMusic;

		if (!fadeOutTheMusic) {
			if (_activeMusicOver != null) {
				fadeOutSource = _activeMusicOver;
			} else if (_activeMusicSFX != null) {
				fadeOutSource = _activeMusicSFX;
			}
			fadeInSource = _activeMusic;
			targetVolume = _volumeActiveMusic;
		}

		StartCoroutine(FadeOutSource(fadeOutSource, duration));

		if (crossFade) {
			StartCoroutine(FadeInSource(fadeInSource, duration, targetVolume));
		}

		return;
	}

	private void ChangeSettings () {

		if (Input.GetKeyDown(KeyCode.Q)) {
			PauseSFX();
		}
		if (Input.GetKeyDown(KeyCode.W)) {
			UnPauseSFX();
		}
		if (Input.GetKeyDown(KeyCode.E)) {
			PauseMusic();
		}
		if (Input.GetKeyDown(KeyCode.R)) {
			UnPauseMusic();
		}

		return;
	}

	// Play the audio by instantiating a new game object with an audiosource on it.
	private AudioSource Play(AudioClip clip, SoundType type, float volume, float pitchRate,bool enable = false, bool destroy = true) {
		GameObject go = null;
		AudioSource source;
		Transform emitter = null;
		float sourceVolume = 0.0f;
		
		emitter = AudioTransform(type);

		switch (type)
		{
		case SoundType.Music:
			if (_activeMusic == null) {
				go = new GameObject("Audio:  MainTheme");
				source = go.AddComponent<AudioSource>();
				sourceVolume = volume * _musicMultiplier;
			} else {
				source = _activeMusic;
				sourceVolume = volume * _musicMultiplier;
			}
			break;
		case SoundType.MusicOver:
			if (_activeMusicOver == null) {
				go = new GameObject("Audio:  MusicOver");
				source = go.AddComponent<AudioSource>();
				sourceVolume = volume * _musicOverMultiplier;
			} else {
				source = _activeMusicOver;
				sourceVolume = volume * _musicOverMultiplier;
			}
			source.loop = true;
			break;
		case SoundType.MusicSFX:
			if (_activeMusicSFX==null) {
				go = new GameObject("Audio:  MusicSFX");
				source = go.AddComponent<AudioSource>();
				sourceVolume = volume * _musicOverMultiplier;
			} else {
				source = _activeMusicSFX;
				sourceVolume = volume * _musicOverMultiplier;
			}
			source.loop = false;
			break;
		default:
			go = new GameObject("SFX:  "+ clip.name);
			source = go.AddComponent<AudioSource>();
			sourceVolume = volume;
			break;
		}

		if(go!=null){
			go.transform.position = emitter.position;
			go.transform.parent   = emitter;
		}

		source.pitch = pitchRate;
		SetSource(ref source, clip, sourceVolume);
		// Play only when enabled; non-looping sources are destroyed once the clip has ended.
		if (enable) 
		{
			if((type == SoundType.SFX && _activeSFX.Count < _maxSFXCount) || type == SoundType.Music || type == SoundType.MusicOver)
				source.Play();
		}
		if (destroy && !source.loop) {
			Destroy(source.gameObject, clip.length);
		}
		return source;
	}

	// Plays looping audio on a 3d object - returns this object. This is a special case as it must be a child of an existing object, we perserved the transform function to all audio
	// to be the child of some root objects e.g. SFX, Music etc...
	private AudioSource PlayLoop(AudioClip loop, Transform emitter, float volume, bool oneShot = false, bool enable = true) {
		GameObject go = new GameObject("Audio:  " + loop.name);
	
		go.transform.position = emitter.position;
		go.transform.parent   = emitter;

		AudioSource source = go.AddComponent<AudioSource>();
	
		SetSource(ref source, loop, volume);

		source.loop     = oneShot ? false : true;

		if (enable)
			source.Play();

		if (oneShot) {
			Destroy(source.gameObject, loop.length);
		}

		return source;
	}

	// Stop a particular sound.
	public void StopSFX(AudioSource toStop) {
		Destroy(_activeSFX.Find(s => s.source == toStop).source.gameObject);
	}

	#region Game Sound Settings
	
	public void PauseSFX () {

		if (enableSFX) {
			enableSFX = !enableSFX;

			foreach (ClipInfo clip in _activeSFX) {
				if (clip.source != null)
					clip.source.Stop();
			}

			if (_activeMusicSFX != null) {
				_activeMusicSFX.Stop();
			}

			if (OnSFXStop != null)
				OnSFXStop(true);
		}
		
		return;
	}

	public void UnPauseSFX() {

		if (!enableSFX) {
			enableSFX = !enableSFX;

			foreach (ClipInfo clip in _activeSFX) {
				if (clip.source != null && !clip.source.isPlaying && clip.source.loop) {
					clip.source.Play();
				}
			}

			if (_activeMusicSFX != null) {
				_activeMusicSFX.Play();
			}

			if (OnSFXStop != null)
				OnSFXStop(false);
		}

		return;
	}

	public void PauseMusic () {

		if (enableMusic) {
			enableMusic = !enableMusic;

			_activeMusic.Stop();

			if (_activeMusicOver != null) {
				_activeMusicOver.Stop();
			}

			if (OnMusicStop != null)
				OnMusicStop(true);
		}

		return;
	}

	public void UnPauseMusic () {

		if (!enableMusic) {
			enableMusic = !enableMusic;

			if (!_isMusicOverActive) {
				_activeMusic.Play();
			}

			if (_activeMusicOver != null && _isMusicOverActive) {
				_activeMusicOver.Play();
			}

			if (!_isMusicOverActive) {
				if (OnMusicStop != null) {
					OnMusicStop(false);
				}
			}
		}

		return;
	}
	
	#endregion // Game Sound Settings

	#region Fade Function
	// Coroutine for fading out the old sound, and calls the new sound with fading in.
	private IEnumerator FadeOutSource(AudioSource fadeOutSource, float duration) {

		float _t 			  = 0.0f;
		float _currentVolume  = fadeOutSource.volume;
		float _mult			  = 1.0f;
		while(_t < 1)
		{
			_t += Time.deltaTime * (1.0f / duration);
			_mult = (1-_t)*_currentVolume;
			fadeOutSource.volume = _mult;
			yield return null;
		}

		fadeOutSource.Stop();
		if (fadeOutSource == _activeMusic) {
			if (OnMusicStop != null) {
				OnMusicStop(true);
			}
		} else {
			Destroy(fadeOutSource.gameObject);
		}
	}

	private IEnumerator FadeInSource(AudioSource fadeInSource, float duration, float targetVolume) { 
		float _t = 0.0f;

		if (!fadeInSource.isPlaying) {
			if (fadeInSource == _activeMusic) {

				if (enableMusic) {
					if (OnMusicStop != null) {
						OnMusicStop(false);
					}
				}

			} else {
				if (enableSFX) {
					fadeInSource.Play();
				}
			}
		}
		
		float _mult = 0.0f;

		while(_t < 1)
		{ 
			_t += Time.deltaTime * (1.0f / duration);
			_mult = _t * targetVolume;
			fadeInSource.volume = _mult;
			yield return null;
		}
	}
	#endregion

	#region Set Source
	private void SetSource(ref AudioSource source, AudioClip clip, float volume) {
		source.rolloffMode	  = AudioRolloffMode.Logarithmic;
		source.dopplerLevel   = 0.2f;
		source.minDistance	  = 15.0f;
		source.maxDistance	  = 50.0f;
		source.clip   		  = clip;
		source.volume		  = volume;

		return;
	}
	#endregion

	private void UpdateActiveAudio() {

		var newList = new List<ClipInfo>();

		// Find empties
		foreach (var clip in _activeSFX) {
			if (!clip.source) {
				newList.Add(clip);
			}
		}

		// Remove them
		foreach (var clip in newList) {
			_activeSFX.Remove(clip);
		}

		return;
	}

	private Transform AudioTransform(SoundType type) {
		Transform musicTransform = GameObject.FindGameObjectWithTag("MusicTransform").transform; 
		Transform sfxTransform   = GameObject.FindGameObjectWithTag("SFXTransform").transform;
		
		return (type == SoundType.Music || type == SoundType.MusicOver || type == SoundType.MusicSFX) ? musicTransform : sfxTransform;
	}

	#region Sound Settings
	// This method is called when the player dies.
	private void Death () {
		StartCoroutine("VolumeDown");

		return;
	}
	// This coroutine is fading out for music volume in a time.
	private IEnumerator VolumeDown () {

		var _t = _volumeActiveMusic;

		var _volumeDownDuration = 0.4f;

		while (_activeMusic.volume > 0) {
			_t -= Time.deltaTime / ( _volumeDownDuration / _t );
			_activeMusic.volume = _t;
			yield return null;
		}
	}

	// This method is called when player restarts the level.
	private void Reset () {
		StopCoroutine("VolumeDown");
		_activeMusic.volume  = _volumeActiveMusic; // Back to music volume original value.

		return;
	}

	// Music Button ON/OFF
	private void EnableMusic (bool state) {
		enableMusic = state;

		return;
	}

	// SFX Button ON/OFF
	private void EnableSfx (bool state) {
		enableSFX = state;

		return;
	}
	#endregion

    #endregion
}
