/*
 * Turns the player's mesh in response to gameplay events. Each handler starts a ProcessRotation
 * coroutine with a target angle, the motor's rotDirection and a duration, 0.2 s unless given
 * otherwise. Entering a climb rotates -90 only once, until HorizontalMode clears
 * _checkedVerticalMode and rotates back by 90. Z jump start and end use opposite signs for the
 * same state value, so state 1 gives -90 then 90, and any other value gives 90 then -90. Every
 * subscription made in OnEnable is removed in OnDisable.
 */
using UnityEngine;

/// <summary>
/// Player smooth mesh rotate.
/// </summary>
public class PlayerSmoothMeshRotate : SmoothMeshRotate
{
  private PlayerMotor _playerMotor;
  private bool _checkedVerticalMode;
  private float _rotationDuration = 0.2f;

  private void Awake()
  {
    _playerMotor = GetComponent<PlayerMotor>();
    // _meshTransform is not declared in this class, so it comes from SmoothMeshRotate; it must be
    // a direct child named MeshTransform.
    _meshTransform = transform.Find("MeshTransform");
  }

  private void OnEnable()
  {
    ReverseDirectionTrigger.OnReverseDirection += ReverseDirection;

    PlayerMotor.OnClimbUpEnter += ClimbUpDownEnter;
    PlayerMotor.OnClimbDownEnter += ClimbUpDownEnter;

    PlayerState.OnHorizontalMode += HorizontalMode;
    EndOfLevelTrigger.OnEndOfLevel += EndOfLevel;

    ZJumpingPad.OnZJumpStartState += ZJumpStartState;
    ZJumpingPad.OnZJumpEndState += ZJumpEndState;
  }

  private void OnDisable()
  {
    ReverseDirectionTrigger.OnReverseDirection -= ReverseDirection;

    PlayerMotor.OnClimbUpEnter -= ClimbUpDownEnter;
    PlayerMotor.OnClimbDownEnter -= ClimbUpDownEnter;

    PlayerState.OnHorizontalMode -= HorizontalMode;
    EndOfLevelTrigger.OnEndOfLevel -= EndOfLevel;

    ZJumpingPad.OnZJumpStartState -= ZJumpStartState;
    ZJumpingPad.OnZJumpEndState -= ZJumpEndState;
  }

  public void SmoothRotate()
  {
    StartCoroutine(ProcessRotation(180f, _playerMotor.rotDirection, _rotationDuration));
  }

  private void ReverseDirection()
  {
    StartCoroutine(ProcessRotation(180f, _playerMotor.rotDirection, _rotationDuration));
  }

  private void ClimbUpDownEnter()
  {
    // Climb-up and climb-down events both land here, so moving between them without HorizontalMode
    // in between rotates only once.
    if (!_checkedVerticalMode)
    {
      _checkedVerticalMode = true;
      StartCoroutine(ProcessRotation(-90f, _playerMotor.rotDirection, _rotationDuration));
    }
  }

  private void HorizontalMode()
  {
    _checkedVerticalMode = false;
    StartCoroutine(ProcessRotation(90f, _playerMotor.rotDirection, _rotationDuration));
  }

  private void EndOfLevel()
  {
    // End of level uses a longer 0.5 s duration and passes an extra argument of 90 to
    // ProcessRotation.
    StartCoroutine(ProcessRotation(0f, _playerMotor.rotDirection, 0.5f, 90f));
  }

  private void ZJumpStartState(int state)
  {
    float destAngle = state == 1 ? -90f : 90f;

    StartCoroutine(ProcessRotation(destAngle, _playerMotor.rotDirection, _rotationDuration));
  }

  private void ZJumpEndState(int state)
  {
    float destAngle = state == 1 ? 90f : -90f;

    StartCoroutine(ProcessRotation(destAngle, _playerMotor.rotDirection, _rotationDuration));
  }
}
