/*
 * Keeps the player's current CharacterMode and CharacterState, plus ability and status flags, and
 * changes them in response to events from PlayerMotor, level triggers and GameManager, and to
 * direct calls from other player code. UpdateState derives state from the CharacterController and
 * DetectCollider only in Horizontal and ZJumping modes. In every other mode, state changes only
 * through handlers and public methods. OnHorizontalMode and OnCameraToDefault are raised for
 * listeners such as PlayerSmoothMeshRotate. Reset restores the live state in two steps, with the
 * second step two frames after the first.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Player state.
/// </summary>
public class PlayerState : MonoBehaviour
{
  /// <summary>
  /// Null is the first member and thus the default value, so state reads Null between Awake and
  /// Start.
  /// </summary>
  public enum CharacterState { Null,
    Starting,
    Running,
    Stopping,
    Rolling,
    Sliding,
    Jumping,
    DoubleJumping,
    WallJumping,
    PadJumping,
    OnTheWall,
    SlidingOnTheWall,
    Falling,
    Gliding,
    Swinging,
    JumpingFromRope,
    ClimbingUp,
    ClimbingDown,
    JumpingLeft,
    JumpingRight,
    StoppingOnTheRope,
    LiftUp,
    LiftDown,
    SwimUp,
    SwimDown,
    Dead,
    ZJumping,
    ZFalling,
    EndOfLevel,
    FinalJump,
    PullingUp
  }

  public enum CharacterMode { Starting, Horizontal, Vertical, Fly, Swim, Dead, ZJumping, EndOfLevel, PullUp }

  private PlayerMotor _playerMotor;
  private DetectCollider _detectCollider;
  /// <summary>
  /// Holds twice the motor's rollTime, read once in Awake; RollingEnabler halves it again. A
  /// rollTime of 0.4 becomes 0.8 and gives a 0.4 s wait.
  /// </summary>
  private float _rollTimeDefault;

  public static event System.Action OnHorizontalMode;
  public static event System.Action OnCameraToDefault;

  public CharacterState state { get; set; }
  public CharacterMode mode { get; set; }

  public bool isDead { get; private set; }
  public bool isFlying { get; private set; }
  public bool isSwimming { get; private set; }
  public bool canFloat { get; private set; }
  public bool canJump { get; private set; }
  public bool canDoubleJump { get; private set; }
  public bool canWallJump { get; private set; }
  public bool canStop { get; private set; }
  public bool isStopping { get; private set; }
  public bool hittingTheWall { get; private set; }
  public bool isHoldingOn { get; set; }
  public bool isSliding { get; private set; }
  public bool isSwinging { get; private set; }
  public bool canRoll { get; private set; }
  public bool forceToRoll { get; private set; }
  public bool rollToGround { get; private set; }
  public bool isClimbingUp { get; private set; }
  public bool isClimbingDown { get; private set; }
  public bool isStoppingWhileClimbing { get; private set; }
  public bool canJumpWhileClimbing { get; private set; }

  /// <summary>
  /// Requires a PlayerMotor and a DetectCollider on the same object, because both are read here and
  /// later without null checks.
  /// </summary>
  private void Awake()
  {
    _playerMotor = GetComponent<PlayerMotor>();
    _detectCollider = GetComponent<DetectCollider>();

    canJump = true;
    canStop = true;
    canRoll = true;
    forceToRoll = true;
    mode = CharacterMode.Starting;

    _rollTimeDefault = _playerMotor.rollTime * 2f;
  }

  /// <summary>
  /// The events are static, so each handler added here is removed in OnDisable, which keeps events
  /// from reaching a disabled instance.
  /// </summary>
  private void OnEnable()
  {
    PlayerMotor.OnSwinging += Swing;
    PlayerMotor.OnClimbUpEnter += ClimbUpEnter;
    PlayerMotor.OnClimbUpExit += ClimbUpExit;
    PlayerMotor.OnClimbDownEnter += ClimbDownEnter;
    PlayerMotor.OnClimbDownExit += ClimbDownExit;
    PlayerMotor.OnPullUpEnter += PullUp;

    HorizontalModeAutoTrigger.OnHorizontalMode += HorizontalAutoMode;
    SlidingTrigger.OnSliding += Slide;
    FlyModeTrigger.OnFlyMode += Fly;
    SwimModeTrigger.OnSwimMode += Swim;

    DeathTrigger.OnPlayerIsDead += Dead;
    GameManager.OnResetCharacter += Reset;
    GameManager.OnStartToRun += StartToRun;

    ZJumpingPad.OnZPadJumpStart += ZPadJumpStart;
    ZJumpingPad.OnZPadJumpEnd += ZPadJumpEnd;

    EndOfLevelTrigger.OnEndOfLevel += EndOfLevel;
    MutePlayerControl.OnDisableControl += MuteControl;
  }

  private void OnDisable()
  {
    PlayerMotor.OnSwinging -= Swing;
    PlayerMotor.OnClimbUpEnter -= ClimbUpEnter;
    PlayerMotor.OnClimbUpExit -= ClimbUpExit;
    PlayerMotor.OnClimbDownEnter -= ClimbDownEnter;
    PlayerMotor.OnClimbDownExit -= ClimbDownExit;
    PlayerMotor.OnPullUpEnter -= PullUp;

    HorizontalModeAutoTrigger.OnHorizontalMode -= HorizontalAutoMode;
    SlidingTrigger.OnSliding -= Slide;
    FlyModeTrigger.OnFlyMode -= Fly;
    SwimModeTrigger.OnSwimMode -= Swim;

    DeathTrigger.OnPlayerIsDead -= Dead;
    GameManager.OnResetCharacter -= Reset;
    GameManager.OnStartToRun -= StartToRun;

    ZJumpingPad.OnZPadJumpStart -= ZPadJumpStart;
    ZJumpingPad.OnZPadJumpEnd -= ZPadJumpEnd;

    EndOfLevelTrigger.OnEndOfLevel -= EndOfLevel;
    MutePlayerControl.OnDisableControl -= MuteControl;
  }

  private void Start()
  {
    state = CharacterState.Starting;
  }

  public void UpdateState()
  {
    // Modes other than the two listed fall through and leave state untouched.
    switch (mode)
    {
      case CharacterMode.Horizontal:
        ProcessHorizontalState();
        break;
      case CharacterMode.ZJumping:
        ProcessZJumpingState();
        break;
    }
  }

  /// <summary>
  /// Processing horizontal state.
  /// </summary>
  private void ProcessHorizontalState()
  {
    if (_playerMotor.controller.isGrounded)
    {
      canDoubleJump = false;
      canWallJump = false;
    }
    else if (!_playerMotor.controller.isGrounded)
    {
      isHoldingOn = false;
    }

    hittingTheWall = _detectCollider.HitTheWall();

    // Recomputed on every call: true when touching a wall, otherwise whatever WallJumpCheckNear
    // returns.
    canWallJump = (hittingTheWall) ? true : _detectCollider.WallJumpCheckNear();

    if (_playerMotor.controller.isGrounded && state != CharacterState.Stopping)
    {
      isStopping = false;
    }

    if (_playerMotor.controller.isGrounded)
    {
      //Player is Stopping
      if (hittingTheWall || (_playerMotor.controller.collisionFlags & CollisionFlags.Sides) != 0)
      {
        if (!isDead)
        {
          isStopping = true;
          state = CharacterState.Stopping;
        }
      }
    }

    if (_playerMotor.controller.isGrounded)
    {
      // When grounded, Running is the default unless the player is rolling, stopping, sliding,
      // holding on or dead. A roll is only ended to Running here when the motor's rollTime is
      // exactly 0.
      if (state != CharacterState.Rolling && state != CharacterState.Stopping && !isSliding && !isHoldingOn && !isDead)
      {
        state = CharacterState.Running;
        forceToRoll = false;
      }
      else if (isSliding)
      {
        state = CharacterState.Sliding;
      }
      else if (_playerMotor.rollTime == 0f && !isDead)
      {
        state = CharacterState.Running;
      }
    }

    // Falling is set only while moving down, off the ground by either check, and not near ground
    // for a jump. It also needs no wall contact, no rollToGround, and none of gliding, swinging,
    // rope jumping or death.
    if (_playerMotor.controller.velocity.y < 0f)
    {
      if (!_playerMotor.controller.isGrounded || !_detectCollider.IsGrounded())
      {
        if (!_detectCollider.IsGroundedForJump() && !hittingTheWall && !rollToGround && state != CharacterState.Gliding && 
            state != CharacterState.Swinging && state != CharacterState.JumpingFromRope && !isDead)
        {
          if (_playerMotor.hitForwardTime == 0f || _playerMotor.hitForwardTime != 0f)
          {
            state = CharacterState.Falling;
          }
        }
      }
    }

    if (state == CharacterState.Stopping)
    {
      if (_playerMotor.controller.velocity.y < 0f && !_detectCollider.IsGrounded() && !isDead)
      {
        state = CharacterState.Falling;
      }
    }

    // Wall contact in the air overrides the earlier steps, except while still rising from a jump.
    // With velocity.y at -1, a waitTimeBeforeWallSlide of 0.3 gives OnTheWall, and one of 0 gives
    // SlidingOnTheWall.
    if (hittingTheWall && !_playerMotor.controller.isGrounded)
    {
      if (state != CharacterState.Jumping || _playerMotor.controller.velocity.y < 0f)
      {
        if (_playerMotor.waitTimeBeforeWallSlide > 0f || state == CharacterState.Gliding)
        {
          state = CharacterState.OnTheWall;
        }
        else if (_playerMotor.waitTimeBeforeWallSlide <= 0f)
        {
          state = CharacterState.SlidingOnTheWall;
        }
      }
    }
  }

  /// <summary>
  /// Processes the Z jumping state.
  /// </summary>
  private void ProcessZJumpingState()
  {
    // A vertical velocity of exactly 0 counts as ZJumping.
    if (_playerMotor.controller.velocity.y < 0f)
    {
      state = CharacterState.ZFalling;
    }
    else
    {
      state = CharacterState.ZJumping;
    }
  }

  private void Dead()
  {
    // isDead blocks most later transitions until ResetCharacterState clears it.
    isDead = true;
    mode = CharacterMode.Dead;
    state = CharacterState.Dead;
  }

  private void EndOfLevel()
  {
    canStop = true;
    mode = CharacterMode.EndOfLevel;
    state = CharacterState.EndOfLevel;
  }

  public void FinalJump()
  {
    state = CharacterState.FinalJump;
  }

  /// <summary>
  /// Both checks can run, and the second wins when it matches. A grounded player ends Running. An
  /// airborne player in Stopping first becomes Falling, and then no longer matches the Stopping
  /// check.
  /// </summary>
  private void MuteControl()
  {
    canStop = false;
    
    if(!_playerMotor.controller.isGrounded || state == CharacterState.Gliding)
    {
      state = CharacterState.Falling;
    }

    if(_playerMotor.controller.isGrounded || state == CharacterState.Stopping)
    {
      state = CharacterState.Running;
    }
  }

  public void Fly()
  {
    Fly(true);
  }

  /// <summary>
  /// Handles the FlyModeTrigger bool; true enters fly mode in LiftDown, and false returns to
  /// Horizontal while Falling.
  /// </summary>
  private void Fly(bool canFly)
  {
    if (canFly)
    {
      isFlying = true;
      mode = CharacterMode.Fly;
      state = CharacterState.LiftDown;
    }
    else
    {
      isFlying = false;
      mode = CharacterMode.Horizontal;
      state = CharacterState.Falling;
    }
  }

  public void LiftDown()
  {
    state = CharacterState.LiftDown;
  }

  public void LiftUp()
  {
    canFloat = true;
    state = CharacterState.LiftUp;
  }

  public void DoubleJump()
  {
    state = CharacterState.DoubleJumping;
    canDoubleJump = false;
  }

  /// <summary>
  /// Ignored while pad jumping or swinging, so those states are not cut short.
  /// </summary>
  public void Falling()
  {
    if (state == CharacterState.PadJumping || state == CharacterState.Swinging)
      return;

    state = CharacterState.Falling;
  }

  public void Glide()
  {
    if (hittingTheWall || state == CharacterState.PadJumping || state == CharacterState.Swinging)
      return;

    // With no glide time left, this falls back to Falling and its guards.
    if (_playerMotor.glideTime > 0f)
    {
      state = CharacterState.Gliding;
    }
    else
    {
      Falling();
    }
  }

  public void HorizontalMode()
  {
    // Raises OnHorizontalMode on every call, even when the mode was already Horizontal.
    mode = CharacterMode.Horizontal;

    if (OnHorizontalMode != null)
    {
      OnHorizontalMode();
    }
  }

  private void HorizontalAutoMode(bool reverseDirection)
  {
    HorizontalMode();
  }

  public void Jump()
  {
    state = CharacterState.Jumping;
    canDoubleJump = true;
    forceToRoll = true;

    if (isStopping)
    {
      isStopping = false;
    }
  }

  public void JumpFromSwingingRope()
  {
    state = CharacterState.JumpingFromRope;
    canDoubleJump = true;
    isSwinging = false;
  }

  public void PadJump()
  {
    mode = CharacterMode.Horizontal;
    state = CharacterState.PadJumping;
    forceToRoll = true;
  }

  private void Reset()
  {
    StartCoroutine(ResetCharacterState());
  }

  /// <summary>
  /// Sliding, swinging and canStop are restored immediately. isDead, mode and state keep their
  /// previous values for two more frames before switching to a living Horizontal fall.
  /// </summary>
  private IEnumerator ResetCharacterState()
  {
    isSliding = false;
    isSwinging = false;
    canStop = true;

    int waitFrameCount = 2;
    for (int i = 0; i < waitFrameCount; i++)
    {
      yield return null;
    }

    isDead = false;
    mode = CharacterMode.Horizontal;
    state = CharacterState.Falling;
  }

  public void Roll()
  {
    canRoll = false;

    // Zero rollTime keeps the current state, while canRoll is still cleared until RollingEnabler
    // runs.
    if (_playerMotor.rollTime != 0f)
    {
      state = CharacterState.Rolling;
    }

    if (isStopping)
    {
      isStopping = false;
    }

    StartCoroutine(RollingEnabler(_rollTimeDefault));
  }

  /// <summary>
  /// rollToGround keeps ProcessHorizontalState from switching to Falling until RollingEnabler
  /// clears it.
  /// </summary>
  public void RollToGround()
  {
    forceToRoll = false;
    rollToGround = true;
    Roll();
  }

  private IEnumerator RollingEnabler(float rollTime)
  {
    yield return new WaitForSeconds(rollTime / 2f);
    canRoll = true;
    rollToGround = false;
  }

  /// <summary>
  /// Double jump and stopping are disabled for as long as sliding lasts. If airborne on entry, only
  /// isSliding is set, and ProcessHorizontalState switches to Sliding on landing.
  /// </summary>
  public void Slide(bool currentState)
  {
    canDoubleJump = !currentState;
    canStop = !currentState;

    if (currentState)
    {
      isSliding = true;

      if (_playerMotor.controller.isGrounded || _detectCollider.IsGrounded())
      {
        state = CharacterState.Sliding;
      }
    }
    else
    {
      isSliding = false;
    }
  }

  private void StartToRun()
  {
    mode = CharacterMode.Horizontal;
    state = CharacterState.Running;
  }

  /// <summary>
  /// Toggles between Running and Stopping; any other state, a roll, or death leaves everything
  /// unchanged.
  /// </summary>
  public void Stop()
  {
    if (state == CharacterState.Rolling || isDead)
    {
      return;
    }

    if (state == CharacterState.Running && !isStopping)
    {
      isStopping = true;
      state = CharacterState.Stopping;
    }
    else if (state == CharacterState.Stopping && isStopping)
    {
      isStopping = false;
      state = CharacterState.Running;
    }
  }

  private void Swing(Vector3 ropePosition)
  {
    state = CharacterState.Swinging;
    canDoubleJump = false;
    isSwinging = true;
  }

  public void WallJump()
  {
    // The state changes only in the air. The camera event below fires whenever WallJumpCheckFar is
    // false, whether or not the player is grounded.
    if(!_playerMotor.controller.isGrounded)
    {
      state = CharacterState.WallJumping;
      hittingTheWall = false;
      canDoubleJump = false;
    }

    if(!_detectCollider.WallJumpCheckFar())
    {
      if(OnCameraToDefault != null)
      {
        OnCameraToDefault();
      }
    }     
  }

  private void ZPadJumpEnd(Vector3 targetPosition)
  {
    mode = CharacterMode.Horizontal;
    state = CharacterState.Falling;
  }

  private void ZPadJumpStart(float zJumpVSpeed, float zJumpSpeed, bool reverse)
  {
    // Switching to ZJumping mode makes UpdateState use ProcessZJumpingState until ZPadJumpEnd
    // returns to Horizontal.
    mode = PlayerState.CharacterMode.ZJumping;
    state = CharacterState.ZJumping;
  }

  private void PullUp(bool enable)
  {
    // Ignored while dead or pad jumping; false returns the player to running horizontally.
    if (!isDead)
    {
      if (state == CharacterState.PadJumping)
        return;

      if (enable)
      {
        mode = CharacterMode.PullUp;
        state = CharacterState.PullingUp;
      }
      else
      {
        mode = CharacterMode.Horizontal;
        state = CharacterState.Running;
      }
    }
  }

  public void Swim()
  {
    Swim(true);
  }

  private void Swim(bool canSwim)
  {
    if (canSwim)
    {
      isSwimming = true;
      mode = CharacterMode.Swim;
      state = CharacterState.SwimDown;
    }
    else
    {
      isSwimming = false;
      mode = CharacterMode.Horizontal;
      // Leaving the water uses PadJumping rather than Falling, so Falling and Glide ignore calls
      // until another transition.
      state = CharacterState.PadJumping;
    }
  }

  public void SwimDown()
  {
    state = CharacterState.SwimDown;
  }

  public void SwimUp()
  {
    canFloat = true;
    state = CharacterState.SwimUp;
  }

  public void ClimbDownEnter()
  {
    if (mode != CharacterMode.Vertical)
    {
      mode = CharacterMode.Vertical;
    }

    isClimbingDown = true;
    canJumpWhileClimbing = true;

    state = CharacterState.ClimbingDown;
  }

  /// <summary>
  /// Only clears the flag; mode stays Vertical until another handler changes it.
  /// </summary>
  public void ClimbDownExit()
  {
    isClimbingDown = false;
  }

  public void ClimbUpEnter()
  {
    if (mode != CharacterMode.Vertical)
    {
      mode = CharacterMode.Vertical;
    }

    isClimbingUp = true;
    canJumpWhileClimbing = true;

    state = CharacterState.ClimbingUp;
  }

  public void ClimbUpExit()
  {
    isClimbingUp = false;
  }

  public void JumpLeft()
  {
    state = CharacterState.JumpingLeft;
    canJumpWhileClimbing = false;
    isStoppingWhileClimbing = false;
  }

  public void JumpRight()
  {
    state = CharacterState.JumpingRight;
    canJumpWhileClimbing = false;
    isStoppingWhileClimbing = false;
  }

  public void KeepOnClimbing()
  {
    isStoppingWhileClimbing = false;

    // Climbing up takes priority when both flags are set; with neither set, the state is left as
    // it was.
    if(isClimbingUp)
    {
      state = CharacterState.ClimbingUp;
    }
    else if(isClimbingDown)
    {
      state = CharacterState.ClimbingDown;
    }
  }

  public void StopWhileClimbing()
  {
    isStoppingWhileClimbing = true;
    state = CharacterState.StoppingOnTheRope;
  }
}
