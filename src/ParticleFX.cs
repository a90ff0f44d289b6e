/*
 * Drives a ParticleSystem on this object. It plays or stops the system when the fly or swim mode
 * triggers report true or false, and stops it on character reset. Each frame it sets the emission
 * rate from the player's PlayerState: 300 on SwimUp, otherwise 50, in swim mode; 100 on LiftUp,
 * otherwise 20, in fly mode. In other modes the rate is left as it was.
 */
using UnityEngine;

/// <summary>
/// Particle FX.
/// </summary>
public class ParticleFX : MonoBehaviour
{
  private ParticleSystem _particleFX;
  private PlayerState _playerState;

  private void Awake()
  {
    _particleFX = gameObject.GetComponent<ParticleSystem>();
  }

  private void Start()
  {
    // The player is found by tag once here, so Update depends on an object tagged Player carrying
    // a PlayerState when this starts.
    _playerState = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerState>();
  }

  private void OnEnable()
  {
    FlyModeTrigger.OnFlyMode += EmitParticles;
    SwimModeTrigger.OnSwimMode += EmitParticles;
    GameManager.OnResetCharacter += Reset;
  }

  private void OnDisable()
  {
    FlyModeTrigger.OnFlyMode -= EmitParticles;
    SwimModeTrigger.OnSwimMode -= EmitParticles;
    GameManager.OnResetCharacter -= Reset;
  }

  private void Update()
  {
    if (_playerState.mode == PlayerState.CharacterMode.Swim)
    {
      if (_playerState.state == PlayerState.CharacterState.SwimUp)
      {
        _particleFX.emissionRate = 300f;
      }
      else
      {
        _particleFX.emissionRate = 50f;
      }
    }
    else if (_playerState.mode == PlayerState.CharacterMode.Fly)
    {
      if (_playerState.state == PlayerState.CharacterState.LiftUp)
      {
        _particleFX.emissionRate = 100f;
      }
      else
      {
        _particleFX.emissionRate = 20f;
      }
    }
  }

  /// <summary>
  /// The bool comes from either FlyModeTrigger or SwimModeTrigger, since both events are routed
  /// here.
  /// </summary>
  private void EmitParticles(bool canFly)
  {
    if (canFly)
    {
      _particleFX.Play();
    }
    else
    {
      _particleFX.Stop();
    }
  }

  private void Reset()
  {
    _particleFX.Stop();
  }
}
