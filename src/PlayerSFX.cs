/*
 * Plays the player's sound effects through one AudioSource, so starting any clip replaces whatever
 * was playing. Public methods pick a clip and pitch and pass them to PlaySfx, which does nothing
 * while effects are muted. The mute flag is read from AudioManager in Awake and then follows its
 * OnSFXStop event. Wall slide and climbing start only when the source is idle, and their stop
 * helpers check the current clip first so another sound is not cut off.
 */
using UnityEngine;
using System.Collections;

// PlayerBank SoundFx
public class PlayerSFX : MonoBehaviour
{
	public AudioClip footStep;
	public AudioClip jump;
	public AudioClip doubleJump;
	public AudioClip roll;
	public AudioClip slidingOnIce;
	public AudioClip jumpWhileClimbUpDown;
	public AudioClip climbUpDown;
	public AudioClip wallSlide;
	
	private PlayerState _playerState;
	private AudioSource _audioSource;
	private bool _enableSFX;
	private int _doubleJumpRnd;
	private int _doubleJumpRndLimit = 2;
	private float _volume;

	private void Awake()
	{
		_audioSource = gameObject.audio;
		_enableSFX = UnitySingleton<AudioManager>.Instance.enableSFX;

		// PlayerState is searched among all children of the root, so this component can sit on a
		// child object.
		_playerState = transform.root.gameObject.GetComponentInChildren<PlayerState>();
	}

	private void OnEnable()
	{
		AudioManager.OnSFXStop += SFXStop;
	}
	
	private void OnDisable()
	{
		AudioManager.OnSFXStop -= SFXStop;
	}

	public void Fall()
	{
		if(_audioSource.isPlaying && _audioSource.clip == wallSlide)
		{
			_audioSource.Stop();
		}
	}

	private void FootStepSFX()
	{
		if(_playerState.state == PlayerState.CharacterState.Running)
		{
			PlaySfx(footStep);
		}
	}
	
	public void JumpSFX()
	{
		float pitch = Random.Range(1.0f, 1.05f);
		PlaySfx(jump, pitch);
	}

	public void DoubleJumpSFX()
	{
		AudioClip tempDoubleJumpClip;
		int rndDoubleJump;
		float tempDoubleJumpClipPitch = 1.0f;

		// The first two calls play the jump clip at pitch 1.5. The third rolls 0 to 2, playing
		// that same sound on 0 and the doubleJump clip otherwise, then resets the counter so the
		// cycle repeats every three calls.
		if(_doubleJumpRnd < _doubleJumpRndLimit)
		{
			_doubleJumpRnd++;
			tempDoubleJumpClip = jump;
			tempDoubleJumpClipPitch = 1.5f;
		}
		else
		{
			rndDoubleJump = Random.Range(0, 3);
			if(rndDoubleJump == 0)
			{
				tempDoubleJumpClipPitch = 1.5f;
				tempDoubleJumpClip = jump;
			}
			else
			{
				tempDoubleJumpClipPitch = 1.0f;
				tempDoubleJumpClip = doubleJump;
			}

			_doubleJumpRnd = 0;
		}

		PlaySfx(tempDoubleJumpClip, tempDoubleJumpClipPitch);
	}

	public void RollSFX()	// Called by animation event
	{
		PlaySfx(roll);
	}

	public void WallJumpSFX()
	{
		PlaySfx(jump);
	}

	public void SlidingOnIceSFX()	// Called by animation event
	{
		PlaySfx(slidingOnIce);
	}

	public void WallSlide()
	{
		if(!_audioSource.isPlaying)
		{
			PlaySfx(wallSlide, 1.0f, 1.0f, true);
			StartCoroutine(FadeInOut(wallSlide, 0.0f, 1.0f, 0.5f));
		}
	}

	public void JumpWhileClimbUpDown()
	{
		PlaySfx(jumpWhileClimbUpDown);
	}

	public void CLimbUpDown()
	{
		if(!_audioSource.isPlaying)
		{
			PlaySfx(climbUpDown);
		}
	}
	
	public void StopWhileClimbing()
	{
		if(_audioSource.clip == climbUpDown &&
		   _audioSource.isPlaying)
		{
			_audioSource.Stop();
		}
	}

	private void PlaySfx(AudioClip sfx, float sfxPitch = 1.0f, float vol = 1.0f, bool looping = false)
	{
		if(_enableSFX)
		{
			_audioSource.clip = sfx;
			_audioSource.pitch = sfxPitch;
			_audioSource.volume = vol;
			_audioSource.loop = looping;
			_audioSource.Play();
		}
	}

	private void SFXStop(bool stopSFX)
	{
		// Mute SFX
		if(stopSFX)
		{
			_enableSFX = false;
		}
		else
		{
			_enableSFX = true;
		}
	}

	private IEnumerator FadeInOut(AudioClip clip, float startVolume, float endVolume, float duration)
	{
		float _t = startVolume;
		// Volume rises by deltaTime/duration per frame, so a 0.5 s duration reaches full volume
		// after about half a second at any frame rate. The loop ends early if another clip takes
		// the source.
		while(clip == _audioSource.clip && _t < 1.0f)
		{
			_t += Time.deltaTime * (1.0f / duration);
			_volume = _t * endVolume;
			_audioSource.volume = _volume;
			yield return null;
		}
	}
}
