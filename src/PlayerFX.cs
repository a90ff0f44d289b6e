/*
 * Spawns dust and pad-jump particle effects as children of the player in Start, then turns their
 * emission on or off each frame from PlayerState's mode and state. Dust runs while running,
 * rolling or sliding in horizontal mode, and while climbing up or stopped on the rope in vertical
 * mode. Pad-jump particles run while pad jumping or Z jumping. Each mode changes only its own
 * effects, so an effect the current mode does not handle keeps its last setting.
 */
using UnityEngine;

public class PlayerFX : MonoBehaviour
{
	public GameObject dustFX;
	public GameObject padJumpFX;

	private PlayerState _playerState;
	private GameObject _dustFX;
	private GameObject _padJumpFX;
	private ParticleSystem _dustParticle;
	private ParticleSystem _padJumpParticle;
	private float _defaultDustEmissionRate;

	private void Awake()
	{
		_playerState = GetComponent<PlayerState>();
	}

	private void Start()
	{
		// Dust FX for Running/Rolling/Sliding
		_dustFX = Instantiate(dustFX) as GameObject;
		_dustFX.transform.parent = transform;
		_dustFX.transform.localPosition = new Vector3(0.0f, -0.9f, 0.0f);

		// PadJump FX
		_padJumpFX = Instantiate(padJumpFX) as GameObject;
		_padJumpFX.transform.parent = transform;
		_padJumpFX.transform.localPosition = Vector3.zero;

		// Get Particle Component
		_dustParticle = _dustFX.GetComponent<ParticleSystem>();
		_dustParticle.enableEmission = false;
		// The base rate is read from the prefab so that sliding can double it, for example from 10
		// to 20.
		_defaultDustEmissionRate = _dustParticle.emissionRate;

		_padJumpParticle = _padJumpFX.GetComponent<ParticleSystem>();
		_padJumpParticle.enableEmission = false;
	}

	private void Update()
	{
		// Relies on the particle systems Start creates; Unity runs Start before the first Update.
		switch(_playerState.mode)
		{
			case PlayerState.CharacterMode.Horizontal:
				if(_playerState.state == PlayerState.CharacterState.Running ||
				   _playerState.state == PlayerState.CharacterState.Rolling ||
				   _playerState.state == PlayerState.CharacterState.Sliding)
				{
					PlayDustFX(true);
				}
				else
				{
					PlayDustFX(false);
				}
				
				if(_playerState.state == PlayerState.CharacterState.PadJumping)
				{
					PlayPadJumpFX(true);
				}
				else
				{
					PlayPadJumpFX(false);
				}
				break;

			case PlayerState.CharacterMode.Vertical:
				if(_playerState.state == PlayerState.CharacterState.ClimbingUp ||
				   _playerState.state == PlayerState.CharacterState.StoppingOnTheRope)
				{
					PlayDustFX(true);
				}
				else
				{
					PlayDustFX(false);
				}
				break;

			case PlayerState.CharacterMode.ZJumping:
				if(_playerState.state == PlayerState.CharacterState.ZJumping)
				{
					PlayPadJumpFX(true);
				}
				else
				{
					PlayPadJumpFX(false);
				}
				break;
			default:
				break;
		}
	}

	private void PlayDustFX(bool play)
	{
		_dustParticle.enableEmission = play;

		// Play and Stop are called only when the state changes, so calling this every frame does
		// not restart the system.
		if(play && !_dustParticle.isPlaying)
		{
			_dustParticle.Play();
		}
		else if(!play && _dustParticle.isPlaying)
		{
			_dustParticle.Stop();
		}

		// More dust while sliding
		if(_playerState.state == PlayerState.CharacterState.Sliding)
		{
			_dustParticle.emissionRate = _defaultDustEmissionRate * 2.0f;
		}
		else
		{
			_dustParticle.emissionRate = _defaultDustEmissionRate;
		}
	}

	private void PlayPadJumpFX(bool play)
	{
		_padJumpParticle.enableEmission = play;

		if(play && !_padJumpParticle.isPlaying)
		{
			_padJumpParticle.Play();
		}
		else if(!play && _padJumpParticle.isPlaying)
		{
			_padJumpParticle.Stop();
		}
	}
}
