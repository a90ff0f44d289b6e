/*
 * Moves the player's CharacterController each frame according to the current mode and state held
 * in PlayerState. UpdateMotor is called from outside and, for each mode, runs setters that update
 * the shared speed, vSpeed, xSpeed and countdown timers, then a Process method that turns them
 * into a vector and calls controller.Move. Public actions such as Jump, Run, Stop, Roll and
 * WallJump, and callbacks for static events raised by level triggers, set impulse speeds or flags
 * that the next UpdateMotor call consumes. Awake must run first, because it captures the default
 * timer values that the timing setters and actions later restore.
 */
using UnityEngine;
using System;
using System.Collections;
public class PlayerMotor : MonoBehaviour
{
    #region SPEED_VECTORS
    //This is the playe speed when running forward.
    float _runSpeed = 16f;

    //The velocity that player tends back to, when comes back from jumping state.
    float _defaultVSpeed = -30f;

    //Horizontal max vertical speed.
    float _horizontalMaxVspeed = 50f;

    //Default vertical speed in fly mode.
    float _defaultFlyMaxVSpeed;

    //When in flying state it's maximum speed.
    float _flyMaxVSpeed = 14f;
    //Default max vertical speed.
    float _defaultMaxVSpeed;
    //Boost speed of horizontal motion.
    float _boostSpeed;
    //Speed of the jump.
    float _jumpSpeed = 4.2f;
    //Second jump vertical speed
    float _doubleJumpSpeed = 3f;
    //Speed of the jump from the rope.
    float _jumpFromRopeHSpeed;
    /// <summary>
    /// Used as a jump height in sqrt(2 * h * gravity): sqrt(2 * 4 * 50) gives a launch speed of 20.
    /// </summary>
    float _jumpFromRopeVSpeed = 4f;
    //Speed of the player when rolling.
    float _rollingSpeed = 30f;
    //Extra speed while sliding.
    float _slidingExtraSpeed = 14f;
    //Maximum speed of sliding down the wall.
    float _wallSlideMaxSpeed = 10f;
    /// <summary>
    /// Awake copies this from _wallSlideStartSpeed; it is written back into that field when running
    /// or wall jumping, so each wall slide starts from the same speed.
    /// </summary>
    float _wallSlideDefaultSpeed;
    //When slide mode starts wall slide speed is this.
    float _wallSlideStartSpeed;
    //Vertical speed while climbing up a ladder
    float _climbUpSpeed = 13f;
    //Vertical speed while climbing down a ladder.
    float _climbDownSpeed = 13f;
    //Horizontal speed while jumping up left side or right side.
    float _jumpUpHSpeed = 15f;
    //Vertical speed while jumping up left side or right side.
    float _jumpUpVSpeed = 13f;
    //Horizontal speed while jumping down left side or right side.
    float _jumpDownHSpeed = 15f;
    //Vertical speed while jumping down left side or right side.
    float _jumpDownVSpeed;
    //Forward speed while flying.
    float _flyingDefaultSpeed = 15;
    //Vertical speed while in flying mode
    float _flyingLiftUpSpeed = 15f;


    //Wind speed while flying
    float _windSpeed;
    //Default wind speed while flying.
    float _currentWindSpeed;
    //Wind turbulence effect.
    float _windTurbulenceSpeed;


    #endregion

    #region TIMERS
    //Default stop duration.
    float _defaultStopDuration = 0.25f;
    //If player is on ice, stop duration will be this value.
    float _iceStopDuration = 1f;
    //How much time while rollig.    
    float _rollTime = 0.45f;
    /// <summary>
    /// Captured from rollTime in Awake and written back by Roll, RollToGround and the ground states
    /// of SetHorizontalModeTiming, which restarts the roll countdown.
    /// </summary>
    float _rollTimeDefault;
    //Default direction time of player after hitting wall, ceiling or a slope.
    float _hitForwardTime = 0.15f;
    /// <summary>
    /// Written back into hitForwardTime on every frame that SetHorizontalModeTiming reaches its
    /// default branch.
    /// </summary>
    float _hitForwardDefault;
    //If player is falling, how much time after forward time ends.
    float _waitTimeBeforeWallSide = 0.2f;
    /// <summary>
    /// Restored into waitTimeBeforeWallSlide when grounded or on WallJump, so the OnTheWall
    /// countdown starts over.
    /// </summary>
    float _waitTimeDefault;
    //How much time while gliding
    float _glideTime = 1.5f;
    /// <summary>
    /// Restored into glideTime on landing, rolling and in fly or swim states.
    /// </summary>
    float _glideTimeDefault;
    //How much time before air friction starts to fade while lifting down.
    float _airFrictionTimer = 0.5f;
    /// <summary>
    /// SetAirFriction restarts the LiftDown/SwimDown countdown from this value whenever an up state
    /// is entered.
    /// </summary>
    float _airFrictionTimerDefault;
    //Timer to lock player rotation to the hitted rope.
    float _lockToRotationTime = 0.5f;
    /// <summary>
    /// Time.time at the moment of the rope grab; RotateCharacter smooths the tilt until
    /// _lockToRotationTime has passed since then, and copies the rope tilt directly afterwards.
    /// </summary>
    float _ropeGrabbedTime;

    #endregion
    #region GRAVITY
    //Default gravity force of the game.
    float _gravity = 50f;
    //Default gravity while gliding.
    float _glideGravity = 0.5f;
    //Air friction force.
    float _defaultAirFriction = 8f;
    /// <summary>
    /// Value actually subtracted from gravity in SetFlyModeVSpeed; it is copied from
    /// _tempAirFriction at the end of each SetAirFriction call.
    /// </summary>
    float _airFriction;
    /// <summary>
    /// Working value that fades toward zero while descending and is reset to _defaultAirFriction
    /// while rising.
    /// </summary>
    float _tempAirFriction;
    #endregion

    #region DO_WALL_JUMP
    /// <summary>
    /// Only read through the doWallJumpThreshold property.
    /// </summary>
    float _doWallJumpThreshold = 2f;
    #endregion

    #region ROPE_VARIABLES
    /// <summary>
    /// A non-null value means the player is attached to a rope; it holds the rope's last part and
    /// serves as the end the player slides toward.
    /// </summary>
    Transform _ropeTransform;
    /// <summary>
    /// Transform of the rope part whose trigger was touched; the player is pinned to its position
    /// and its rotation drives the player's tilt.
    /// </summary>
    Transform _currentRopePart;
    /// <summary>
    /// Downward offset along the rope, growing at 10 units per second until the player is within
    /// 2.2 units of the rope end.
    /// </summary>
    float _yPos;
    Vector3 _rayPos;
    /// <summary>
    /// The player's height above the grabbed part at the moment of grabbing, kept so the attach
    /// point does not jump.
    /// </summary>
    float _difference;
    Vector3 _endPoint;
    GameObject _currentRope;
    Vector3 _ropeEndPos;
    /// <summary>
    /// Set once the player comes within 2.2 units of the rope end, which stops _yPos from growing.
    /// </summary>
    bool _hasReachedToEnd;
    #endregion

    #region VARIABLES
    PlayerState _playerState;
    DetectCollider _detectCollider;
    Transform _transform;
    /// <summary>
    /// SmoothDampAngle velocity shared by both branches of RotateCharacter.
    /// </summary>
    float _xRotationRefVelocity;

    //Running direction of the player.
    int _rotationDirection = 1;
    /// <summary>
    /// Lags _rotationDirection by one call of RotateCharacter so a flip is detected and the pitch
    /// snaps instead of smoothing.
    /// </summary>
    int _prevRotationDirection = 1;
    //Speed of lifting up while flying.
    float _liftUpSpeedMult = 90;
    /// <summary>
    /// Rate in units per second at which the default horizontal branch blends speed toward run
    /// speed; ProcessStop and Run switch it to the ice rate of 30.
    /// </summary>
    int _defaultSpeedBlendMult = 40;
    int _iceSpeedBlendMult = 30;
    int _speedBlendMult;
    /// <summary>
    /// Phase origin of the cosine wind turbulence in SetFlyModeSpeed.
    /// </summary>
    float _windTurbulenceStartTime;

    /// <summary>
    /// Normalized direction supplied by ZJumpingPad and used for ZJumping motion and facing.
    /// </summary>
    Vector3 _zJumpingForwardVector;

    /// <summary>
    /// Set by EndOfLevel; it makes ProcessStop ignore ice and start braking from run speed.
    /// </summary>
    bool _endOfLevel;
    #endregion

    #region PROPERTIES

    /// <summary>
    /// Set in Awake; every motion in this class goes through its Move call.
    /// </summary>
    public CharacterController controller
    {
        get;
        private set;
    }

    /// <summary>
    /// Speed along the current travel direction; dead and pull-up modes can make it negative.
    /// </summary>
    public float speed
    {
        get;
        private set;
    }

    /// <summary>
    /// Vertical speed in units per second, positive upward, added as the y component of each motion
    /// vector.
    /// </summary>
    public float vSpeed
    {
        get;
        private set;
    }

    /// <summary>
    /// Sideways speed, used only by ProcessVerticalMotion.
    /// </summary>
    public float xSpeed
    {
        get;
        private set;
    }

    /// <summary>
    /// Treated as a jump height by WallJump; its sign chooses an upward or a downward launch.
    /// </summary>
    public float wallJumpVSpeed
    {
        get;
        set;
    }

    public float wallJumpHSpeed
    {
        get;
        set;
    }

    /// <summary>
    /// Jump height fed to PadJump; jumpingPadHSpeed is the horizontal speed used in PadJumping and
    /// ZJumping.
    /// </summary>
    public float jumpingPadVSpeed
    {
        get;
        set;
    }

    public float jumpingPadHSpeed
    {
        get;
        set;
    }

    /// <summary>
    /// The getter clamps the stored value to at least 0 and writes it back, so a countdown that
    /// overshoots reads as exactly 0. For example, 0.01 minus a 0.016 frame stores -0.006, and the
    /// next read returns 0, which lets the rollTime == 0 check match.
    /// </summary>
    public float rollTime
    {
        get
        {
            _rollTime = Mathf.Max(_rollTime, 0f);
            return _rollTime;
        }
        set
        {
            _rollTime = value;
        }
    }

    /// <summary>
    /// Clamped the same way as rollTime, so a glide countdown stops at 0.
    /// </summary>
    public float glideTime
    {
        get
        {
            _glideTime = Mathf.Max(_glideTime, 0f);
            return _glideTime;
        }
        private set
        {
            _glideTime = value;
        }
    }

    /// <summary>
    /// Clamped at 0 on read; SetHorizontalModeSpeed's Falling branch tests it against 0.
    /// </summary>
    public float hitForwardTime
    {
        get
        {
            _hitForwardTime = Mathf.Max(_hitForwardTime, 0f);
            return _hitForwardTime;
        }
        set
        {
            _hitForwardTime = value;
        }
    }

    /// <summary>
    /// Clamped at 0 on read while OnTheWall counts it down.
    /// </summary>
    public float waitTimeBeforeWallSlide
    {
        get
        {
            _waitTimeBeforeWallSide = Mathf.Max(_waitTimeBeforeWallSide, 0f);
            return _waitTimeBeforeWallSide;
        }
        set
        {
            _waitTimeBeforeWallSide = value;
        }
    }

    /// <summary>
    /// Set by ProcessStop: 0.25 s normally, 1 s on ice.
    /// </summary>
    public float stopDuration
    {
        get;
        private set;
    }

    /// <summary>
    /// Holds the last horizontal-mode vector; SetHorizontalModeVSpeed reads its horizontal length
    /// on the next frame.
    /// </summary>
    public Vector3 moveVector
    {
        get;
        private set;
    }

    public Vector3 climbVector
    {
        get;
        private set;
    }

    public Vector3 flyVector
    {
        get;
        private set;
    }

    public Vector3 windVector
    {
        get;
        private set;
    }

    public Vector3 deadVector
    {
        get;
        private set;
    }

    public Vector3 zJumpVector
    {
        get;
        private set;
    }

    public Vector3 pullUpVector
    {
        get;
        private set;
    }

    public Vector3 endOfLevelVector
    {
        get;
        private set;
    }

    public float doWallJumpThreshold
    {
        get
        {
            return _doWallJumpThreshold;
        }
        private set
        {
            _doWallJumpThreshold = value;
        }
    }

    /// <summary>
    /// Writing it does not rotate the character; RotateCharacter or the per-mode Process methods
    /// apply it.
    /// </summary>
    public int rotDirection
    {
        get
        {
            return _rotationDirection;
        }
        set
        {
            _rotationDirection = value;
        }
    }

    #endregion

    #region ACTIONS
    /// <summary>
    /// Raised on a rope grab with the world point halfway up the rope.
    /// </summary>
    public static event Action<Vector3> OnSwinging;
    public static event Action OnClimbUpEnter;
    public static event Action OnClimbUpExit;
    public static event Action OnClimbDownEnter;
    public static event Action OnClimbDownExit;
    public static event Action<GameObject> OnJumpFromSwingingRope;
    /// <summary>
    /// Raised with true on entering a PullUpMode trigger and with false on leaving it.
    /// </summary>
    public static event Action<bool> OnPullUpEnter;
    #endregion

    #region MONO_BEHAVIOUR

    /// <summary>
    /// Reading through the clamping properties stores non-negative defaults, which the timing code
    /// and actions restore later.
    /// </summary>
    void Awake()
    {
        controller = GetComponent<CharacterController>();
        _playerState = GetComponent<PlayerState>();
        _detectCollider = GetComponent<DetectCollider>();
        _transform = transform;
        _wallSlideDefaultSpeed = _wallSlideStartSpeed;
        _waitTimeDefault = waitTimeBeforeWallSlide;
        _rollTimeDefault = rollTime;
        _hitForwardDefault = hitForwardTime;
        _glideTimeDefault = glideTime;
        _defaultMaxVSpeed = _horizontalMaxVspeed;
        _defaultFlyMaxVSpeed = _flyMaxVSpeed;
        _speedBlendMult = _defaultSpeedBlendMult;
        _airFrictionTimerDefault = _airFrictionTimer;
        _tempAirFriction = _defaultAirFriction;
    }

    /// <summary>
    /// The events are static, so every subscription here is matched in OnDisable; otherwise a
    /// disabled motor would keep receiving callbacks.
    /// </summary>
    void OnEnable()
    {
        #region ACTIONS
        SlidingTrigger.OnSliding += Slide;
        HorizontalModeAutoTrigger.OnHorizontalMode += HorizontalMode;
        ZJumpingPad.CurrentForwardVector += CurrentForwardVector;
        ZJumpingPad.OnZPadJumpStart += ZPadJumpStart;
        ZJumpingPad.OnZPadJumpEnd += ZPadJumpEnd;
        ReverseDirectionTrigger.OnReverseDirection += ReverseRunningDirection;
        DeathTrigger.PlayerFinalMovement += PlayerFinalMovement;
        GameManager.OnResetCharacter += Reset;
        EndOfLevelTrigger.OnEndOfLevel += EndOfLevel;
        FlyModeWindSpeedChangeTrigger.OnChangeWindSpeed += ChangeWindSpeed;
        FlyModeTrigger.OnFlyMode += FlyMode;
        SwimModeTrigger.OnSwimMode += SwimMode;
        #endregion

    }



    void OnDisable()
    {
        #region ACTIONS
        SlidingTrigger.OnSliding -= Slide;
        HorizontalModeAutoTrigger.OnHorizontalMode -= HorizontalMode;
        ZJumpingPad.CurrentForwardVector -= CurrentForwardVector;
        ZJumpingPad.OnZPadJumpStart -= ZPadJumpStart;
        ZJumpingPad.OnZPadJumpEnd -= ZPadJumpEnd;
        ReverseDirectionTrigger.OnReverseDirection -= ReverseRunningDirection;
        DeathTrigger.PlayerFinalMovement -= PlayerFinalMovement;
        GameManager.OnResetCharacter -= Reset;
        EndOfLevelTrigger.OnEndOfLevel -= EndOfLevel;
        FlyModeWindSpeedChangeTrigger.OnChangeWindSpeed -= ChangeWindSpeed;
        FlyModeTrigger.OnFlyMode -= FlyMode;
        SwimModeTrigger.OnSwimMode -= SwimMode;
        #endregion
    }


    /// <summary>
    /// Dead players ignore all triggers. A rope is grabbed only while no rope is held, so touching
    /// another part of the same rope does nothing.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (!_playerState.isDead)
        {
            if (col.CompareTag("Rope"))
            {
                if (_ropeTransform == null)
                {
                    RopePartTrigger ropePartTrigger = col.gameObject.GetComponent<RopePartTrigger>();

                    _currentRope = ropePartTrigger.swingingRope.gameObject;
                    _ropeTransform = ropePartTrigger.lastRopePart;

                    _currentRopePart = col.transform;
                    _ropeEndPos = ropePartTrigger.lastRopePartDefaultPos;

                    // Length from the rope root (the trigger's parent) to the rope end's default
                    // position; the swing point is half of it above the end. For example, a length
                    // of 8 puts it at end + (0, 4, 0).
                    float wholeTransformYpos = Vector3.Distance(ropePartTrigger.transform.parent.position, _ropeEndPos);

                    float yDistanceToSucces = wholeTransformYpos / 2f;

                    Vector3 swingPoint = new Vector3(0, yDistanceToSucces, 0) + _ropeEndPos;

                    if (OnSwinging != null)
                        OnSwinging.Invoke(swingPoint);

                    _ropeGrabbedTime = Time.time;

                    _difference = _transform.position.y - col.transform.position.y;

                    // Disabling the touched part keeps it from firing again while the player hangs
                    // on it.
                    col.enabled = false;

                }
            }
            else if (col.gameObject.layer == LayerMask.NameToLayer("ClimbUpDown"))
            {
                // Entry into a climb is skipped if the player is already climbing. After the event
                // fires, the player is snapped to the trigger's x and z while keeping its height.
                if (!_playerState.isClimbingUp && !_playerState.isClimbingDown)
                {
                    if (col.CompareTag("VerticalModeUpTrigger"))
                    {
                        if (OnClimbUpEnter != null)
                            OnClimbUpEnter.Invoke();
                    }
                    else if (col.CompareTag("VerticalModeDownTrigger"))
                    {
                        if (OnClimbDownEnter != null)
                            OnClimbDownEnter.Invoke();
                    }

                    controller.Move(new Vector3(col.transform.position.x, _transform.position.y, col.transform.position.z) - _transform.position);
                }
            }

            if (col.CompareTag("PullUpMode"))
            {
                if (OnPullUpEnter != null)
                    OnPullUpEnter.Invoke(true);
            }
        }
    }

    /// <summary>
    /// Unlike entry, exits are handled even when the player is dead.
    /// </summary>
    void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("VerticalModeUpTrigger"))
        {
            if (OnClimbUpExit != null)
                OnClimbUpExit.Invoke();
        }
        else if (col.CompareTag("VerticalModeDownTrigger"))
        {
            if (OnClimbDownExit != null)
                OnClimbDownExit.Invoke();

        }
        else if (col.CompareTag("PullUpMode"))
        {
            // PullUpExit sets the exit speeds before listeners learn that pull-up has ended.
            PullUpExit();

            if (OnPullUpEnter != null)
                OnPullUpEnter.Invoke(false);
        }

    }

    void LateUpdate()
    {
    }
    #endregion

    #region MOTOR_FUNCTIONS
    /// <summary>
    /// Each branch runs its speed setters before its Process method, because Process reads the
    /// values they just wrote. Death overrides every mode.
    /// </summary>
    public void UpdateMotor()
    {
        if (!_playerState.isDead)
        {
            switch (_playerState.mode)
            {
                case PlayerState.CharacterMode.Starting:
                case PlayerState.CharacterMode.Horizontal:
                    SetHorizontalModeSpeed();
                    SetHorizontalModeVSpeed();
                    SetHorizontalModeTiming();
                    SetControllerHeight();
                    ProcessHorizontalMotion();
                    break;

                case PlayerState.CharacterMode.Fly:
                case PlayerState.CharacterMode.Swim:
                    SetAirFriction();
                    SetFlyModeSpeed();
                    SetFlyModeVSpeed();
                    SetFlyModeTiming();
                    ProcessFlyMotion();
                    break;

                case PlayerState.CharacterMode.PullUp:
                    SetPullUpModeSpeed();
                    SetPullUpModeVSpeed();
                    ProcessPullUpMotion();
                    break;

                case PlayerState.CharacterMode.Vertical:
                    SetVerticalModeSpeed();
                    SetVerticalModeVSpeed();
                    ProcessVerticalMotion();
                    break;

                case PlayerState.CharacterMode.ZJumping:
                    SetZJumpingModeSPeed();
                    SetZJumpingModeVerticalSpeed();
                    ProcessZJumpinglMotion();
                    break;

                case PlayerState.CharacterMode.EndOfLevel:
                    SetEndOfLevelSpeed();
                    SetEndOfLevelVSpeed();
                    ProcessEndOfLevelMotion();
                    break;
            }
        }
        else
        {
            SetDeadModeSpeed();
            SetDeadModeVSpeed();
            ProcessDeadMotion();
        }
    }

    /// <summary>
    /// Horizontal speed bleeds off at 10 units per second, but only on the ground, so a body in the
    /// air keeps its push.
    /// </summary>
    void SetDeadModeSpeed()
    {
        if (controller.isGrounded)
        {
            speed = Mathf.MoveTowards(speed, 0, Time.deltaTime * 10f);
        }
    }

    /// <summary>
    /// Falls at 50 per second squared, capped at -_horizontalMaxVspeed.
    /// </summary>
    void SetDeadModeVSpeed()
    {
        if (!controller.isGrounded)
        {
            vSpeed -= _gravity * Time.deltaTime;
        }

        vSpeed = Mathf.Max(vSpeed, -_horizontalMaxVspeed);
    }

    /// <summary>
    /// Moves along world X in the facing direction and faces that way too; the vertical part is
    /// vSpeed.
    /// </summary>
    void ProcessDeadMotion()
    {
        deadVector = Vector3.right * rotDirection;
        if (deadVector.magnitude > 1)
        {
            deadVector.Normalize();
        }

        deadVector *= speed;
        deadVector = new Vector3(deadVector.x, vSpeed, deadVector.z);
        _transform.rotation = Quaternion.LookRotation(Vector3.right * rotDirection);
        controller.Move(deadVector * Time.deltaTime);
    }

    /// <summary>
    /// Brakes at 15 units per second to a stop.
    /// </summary>
    void SetEndOfLevelSpeed()
    {
        speed = Mathf.MoveTowards(speed, 0, Time.deltaTime * 15f);
    }

    void SetEndOfLevelVSpeed()
    {
        if (!controller.isGrounded)
        {
            vSpeed -= _gravity * Time.deltaTime;
        }

        vSpeed = Mathf.Max(vSpeed, -_horizontalMaxVspeed);
    }

    /// <summary>
    /// Always moves along world +X, whatever rotDirection is, and leaves the rotation unchanged.
    /// </summary>
    void ProcessEndOfLevelMotion()
    {
        endOfLevelVector = Vector3.right;
        if (endOfLevelVector.magnitude > 1)
        {
            endOfLevelVector.Normalize();
        }

        endOfLevelVector *= speed;
        endOfLevelVector = new Vector3(endOfLevelVector.x, vSpeed, endOfLevelVector.z);
        controller.Move(endOfLevelVector * Time.deltaTime);
    }

    /// <summary>
    /// While descending, a 0.5 s countdown runs; after it, friction fades from 8 to 0 at 30 per
    /// second, which takes about 0.27 s, so the fall speeds up. Rising restores full friction and
    /// the countdown. Other states keep the current value.
    /// </summary>
    void SetAirFriction()
    {
        switch (_playerState.state)
        {
            case PlayerState.CharacterState.LiftDown:
            case PlayerState.CharacterState.SwimDown:
                _airFrictionTimer -= Time.deltaTime;
                _airFrictionTimer = Mathf.Max(_airFrictionTimer, 0f);

                if (_airFrictionTimer <= 0)
                {
                    _tempAirFriction = Mathf.MoveTowards(_tempAirFriction, 0, Time.deltaTime * 30);
                }
                break;
            case PlayerState.CharacterState.LiftUp:
            case PlayerState.CharacterState.SwimUp:
                _tempAirFriction = _defaultAirFriction;
                _airFrictionTimer = _airFrictionTimerDefault;
                break;
        }

        _airFriction = _tempAirFriction;
    }

    void SetFlyModeSpeed()
    {
        switch (_playerState.state)
        {
            case PlayerState.CharacterState.LiftUp:
            case PlayerState.CharacterState.SwimUp:
                speed = Mathf.MoveTowards(speed, _flyingLiftUpSpeed, Time.deltaTime * 10);

                break;
            case PlayerState.CharacterState.LiftDown:
            case PlayerState.CharacterState.SwimDown:
                speed = Mathf.MoveTowards(speed, _flyingDefaultSpeed, Time.deltaTime * 10);

                break;
        }

        // The turbulence term swings as a cosine with period 2π/5 ≈ 1.26 s and amplitude 5 ×
        // _windTurbulenceSpeed. _windSpeed chases base wind plus this term at 30 per second.
        float effect = Mathf.Cos((Time.time - _windTurbulenceStartTime) * 5f) * 5f * _windTurbulenceSpeed;
        _windSpeed = Mathf.MoveTowards(_windSpeed, _currentWindSpeed + effect, Time.deltaTime * 30f);
    }

    void SetFlyModeVSpeed()
    {
        switch (_playerState.state)
        {
            case PlayerState.CharacterState.LiftUp:
            case PlayerState.CharacterState.LiftDown:
            case PlayerState.CharacterState.SwimUp:
            case PlayerState.CharacterState.SwimDown:
                {
                    // Net downward pull is gravity minus friction: 50 - 8 = 42 per second squared
                    // at full friction, limited to ±_flyMaxVSpeed (14, or 5 while the wind change
                    // is active).
                    vSpeed -= (_gravity - _airFriction) * Time.deltaTime;
                    vSpeed = Mathf.Clamp(vSpeed, -_flyMaxVSpeed, _flyMaxVSpeed);
                }
                break;
        }
    }

    void SetFlyModeTiming()
    {
        switch (_playerState.state)
        {
            case PlayerState.CharacterState.LiftUp:
            case PlayerState.CharacterState.LiftDown:
            case PlayerState.CharacterState.SwimUp:
            case PlayerState.CharacterState.SwimDown:
                {
                    glideTime = _glideTimeDefault;
                }
                break;
        }
    }

    /// <summary>
    /// Forward motion is always along world +X in fly and swim modes; the wind is added as a
    /// separate upward component.
    /// </summary>
    void ProcessFlyMotion()
    {
        flyVector = Vector3.right;
        if (flyVector.magnitude > 1)
        {
            flyVector.Normalize();
        }

        flyVector *= speed;

        windVector = Vector3.up;
        if (windVector.magnitude > 1)
        {
            windVector.Normalize();
        }

        windVector *= _windSpeed;

        flyVector = new Vector3(flyVector.x, vSpeed, flyVector.z);
        Debug.DrawRay(_transform.position, flyVector * 5f);
        controller.Move((flyVector + windVector) * Time.deltaTime);
    }

    /// <summary>
    /// Chooses horizontal speed from the state. Wall and swing states stop it, and collision flags
    /// from the previous Move cancel it when a side is hit.
    /// </summary>
    void SetHorizontalModeSpeed()
    {
        switch (_playerState.state)
        {
            case PlayerState.CharacterState.Starting:
                speed = 0f;
                break;
            case PlayerState.CharacterState.OnTheWall:
                speed = 0f;
                break;
            case PlayerState.CharacterState.SlidingOnTheWall:
                speed = 0f;
                break;

            case PlayerState.CharacterState.Jumping:
                // Raises speed only if it is not already above run speed, so extra speed from a
                // roll is kept.
                if (speed <= _runSpeed)
                {
                    speed = _runSpeed + _boostSpeed;
                }
                break;
            case PlayerState.CharacterState.DoubleJumping:
            case PlayerState.CharacterState.Gliding:
                if ((controller.collisionFlags & CollisionFlags.Sides) == 0)
                {
                    speed = Mathf.MoveTowards(speed, _runSpeed + _boostSpeed, Time.deltaTime * 15);
                }
                else
                    speed = 0f;
                break;
            case PlayerState.CharacterState.WallJumping:
                speed = wallJumpHSpeed;
                break;
            case PlayerState.CharacterState.Stopping:
                // Braking is done by ProcessStop; this branch only zeroes speed on contact with a
                // wall.
                if (_playerState.hittingTheWall || (controller.collisionFlags & CollisionFlags.Sides) != 0)
                {
                    speed = 0f;
                }

                break;
            case PlayerState.CharacterState.Falling:
                if ((controller.collisionFlags & CollisionFlags.Sides) == 0)
                {
                    // With the forward timer at 0 the speed snaps to run speed. Otherwise any
                    // excess above run + boost decays at 10 per second without going below it.
                    if (hitForwardTime == 0)
                    {
                        speed = _runSpeed;
                    }
                    else if (speed > _runSpeed + _boostSpeed)
                    {
                        speed -= Time.deltaTime * 10;
                        speed = Mathf.Max(_runSpeed + _boostSpeed, speed);
                    }
                }
                else
                {
                    speed = 0f;
                }

                break;
            case PlayerState.CharacterState.PadJumping:
                speed = jumpingPadHSpeed;
                break;
            case PlayerState.CharacterState.Rolling:
                speed = Mathf.MoveTowards(speed, _runSpeed, Time.deltaTime * 20);
                break;
            case PlayerState.CharacterState.Swinging:
                speed = 0f;
                break;
            case PlayerState.CharacterState.JumpingFromRope:
                // Average of run speed and the rope's horizontal speed. For example, a rope
                // velocity.x of 20 facing +1 gives _jumpFromRopeHSpeed 10 and a speed of (16 + 10)
                // / 2 = 13.
                speed = (_runSpeed + _jumpFromRopeHSpeed) / 2f;
                break;
            case PlayerState.CharacterState.Sliding:
                // With the sliding boost of 14, this climbs toward 30 at 50 per second.
                speed = Mathf.MoveTowards(speed, _runSpeed + _boostSpeed, Time.deltaTime * 50);
                break;
            default:
                // An expired roll timer snaps to run speed; otherwise speed blends toward it at
                // _speedBlendMult (40, or 30 on ice).
                if (rollTime == 0)
                {
                    speed = _runSpeed;
                }
                else
                {
                    speed = Mathf.MoveTowards(speed, _runSpeed, Time.deltaTime * _speedBlendMult);
                }
                break;
        }
    }

    void SetHorizontalModeVSpeed()
    {
        switch (_playerState.state)
        {
            case PlayerState.CharacterState.Running:
            case PlayerState.CharacterState.Stopping:
                // On ground, a small downward push of stepOffset keeps the controller in contact.
                // In the air, vSpeed is only limited from below, at -(max of stepOffset and last
                // horizontal speed) × 50; at 16 horizontal that is -800.
                float stepOffset = controller.stepOffset;
                float horizontalMagnitude = new Vector3(moveVector.x, 0, moveVector.z).magnitude;
                float extraSpeed = Mathf.Max(stepOffset, horizontalMagnitude) * 50f;

                if (!_detectCollider.IsGroundedForJump())
                {
                    vSpeed = Mathf.Max(-extraSpeed, vSpeed);
                }
                else
                {
                    vSpeed = -stepOffset;
                }
                break;

            case PlayerState.CharacterState.OnTheWall:
                // Holds the current wall-slide speed while the wait timer runs.
                vSpeed = _wallSlideStartSpeed;
                break;
            case PlayerState.CharacterState.SlidingOnTheWall:
                vSpeed = _wallSlideStartSpeed;
                // The slide speed moves toward -10 at 20 per second, so each frame uses the value
                // computed on the previous frame.
                _wallSlideStartSpeed = Mathf.MoveTowards(vSpeed, -_wallSlideMaxSpeed, Time.deltaTime * 20f);
                break;
            case PlayerState.CharacterState.Gliding:
                // Eases toward a slow -0.5 descent at 20 per second.
                vSpeed = Mathf.MoveTowards(vSpeed, -_glideGravity, Time.deltaTime * 20);
                break;
            case PlayerState.CharacterState.Swinging:
                vSpeed = 0f;
                break;
            case PlayerState.CharacterState.Sliding:
                // Sliding applies no gravity here; it only floors vSpeed at -30.
                vSpeed = Mathf.Max(vSpeed, _defaultVSpeed);
                break;
            default:
                _horizontalMaxVspeed = _defaultMaxVSpeed;
                vSpeed -= _gravity * Time.deltaTime;
                vSpeed = Mathf.Max(vSpeed, -_horizontalMaxVspeed);

                // Hitting a ceiling while moving up reflects the speed downward; for example, +8
                // becomes -8.
                if ((controller.collisionFlags & CollisionFlags.Above) != 0 && vSpeed > 0)
                {
                    vSpeed = -vSpeed;
                }

                break;
        }
    }

    /// <summary>
    /// Counts down the timer of the current state, and resets the timers when a state shows the
    /// player is grounded or swinging.
    /// </summary>
    void SetHorizontalModeTiming()
    {
        switch (_playerState.state)
        {
            case PlayerState.CharacterState.OnTheWall:
                waitTimeBeforeWallSlide -= Time.deltaTime;
                break;
            case PlayerState.CharacterState.Running:
            case PlayerState.CharacterState.Stopping:
            case PlayerState.CharacterState.Sliding:
            case PlayerState.CharacterState.Swinging:
                _wallSlideStartSpeed = _wallSlideDefaultSpeed;
                waitTimeBeforeWallSlide = _waitTimeDefault;
                rollTime = _rollTimeDefault;
                glideTime = _glideTimeDefault;
                break;
            case PlayerState.CharacterState.Gliding:
                glideTime -= Time.deltaTime;
                break;
            case PlayerState.CharacterState.Rolling:
                rollTime -= Time.deltaTime;
                glideTime = _glideTimeDefault;
                break;
            default:
                hitForwardTime = _hitForwardDefault;

                // Either the controller's own ground flag or DetectCollider's check restores the
                // glide timer.
                if (controller.isGrounded || _detectCollider.IsGrounded())
                {
                    glideTime = _glideTimeDefault;
                }

                break;
        }
    }

    /// <summary>
    /// Rolling halves the capsule height and lowers its center by 0.5, so the bottom stays at -1 in
    /// local space (center 0 and height 2 also put it at -1). The center is assigned only when it
    /// differs.
    /// </summary>
    public void SetControllerHeight()
    {
        if (_playerState.state == PlayerState.CharacterState.Rolling)
        {
            controller.height = 1f;

            if (controller.center != new Vector3(0, -.5f, 0f))
            {
                controller.center = new Vector3(0, -.5f, 0f);
            }
        }
        else
        {
            controller.height = 2f;

            if (controller.center != Vector3.zero)
            {
                controller.center = Vector3.zero;
            }
        }
    }

    void ProcessHorizontalMotion()
    {
        // Uses the transform's forward, which RotateCharacter tilts along slopes, then replaces y
        // with vSpeed.
        moveVector = _transform.TransformDirection(Vector3.forward);

        if (moveVector.magnitude > 1)
        {
            moveVector.Normalize();
        }

        moveVector *= speed;
        moveVector = new Vector3(moveVector.x, vSpeed, moveVector.z);
        // Rotation is applied after moveVector is built, so the new tilt affects the next frame.
        RotateCharacter();

        // On a rope, the player is moved by a position difference rather than a velocity: to the
        // grabbed part, raised by _difference and lowered by _yPos along the player's up axis.
        if (_ropeTransform != null)
        {
            Vector3 grabbedRopeLocalPos = _currentRopePart.InverseTransformPoint(_currentRopePart.position);

            Vector3 grabbedRopeWorldPos = _currentRopePart.TransformPoint(grabbedRopeLocalPos);

            Vector3 needToBeRopeDelta = grabbedRopeWorldPos - _transform.position;
            if (!_hasReachedToEnd)
            {
                float distToEnd = Vector3.Distance(_transform.position, _ropeTransform.position);
                // Once within 2.2 units of the rope end the slide stops; otherwise _yPos keeps
                // growing.
                if (distToEnd < 2.2f)
                {
                    _hasReachedToEnd = true;
                }
                else if (distToEnd > 2)
                {
                    _yPos += Time.deltaTime * 10;
                }
            }
            controller.Move(needToBeRopeDelta + (_transform.up * _difference + _transform.up * -1 * _yPos));
        }
        else
        {
            controller.Move(moveVector * Time.deltaTime);
        }
    }

    void SetPullUpModeSpeed()
    {
        // Signed by facing, so the diagonal below points back when rotDirection is -1.
        speed = 8f * rotDirection;
    }

    void SetPullUpModeVSpeed()
    {
        vSpeed = 3f;
    }

    void ProcessPullUpMotion()
    {
        // (1, 1, 0) normalizes to about (0.707, 0.707, 0); times 8 that gives x ≈ 5.66 ×
        // rotDirection, and y is then replaced by a fixed 3.
        pullUpVector = Vector3.up + Vector3.right;

        if (pullUpVector.magnitude > 1)
        {
            pullUpVector = pullUpVector.normalized;
        }

        pullUpVector *= speed;
        pullUpVector = new Vector3(pullUpVector.x, vSpeed, pullUpVector.z);
        _transform.rotation = Quaternion.LookRotation(Vector3.right * _rotationDirection);
        Debug.DrawRay(_transform.position, pullUpVector * 5f);
        controller.Move(pullUpVector * Time.deltaTime);
    }

    /// <summary>
    /// Climbing is ±13. Side jumps keep the climb speed only when climbing up, and other states
    /// ease toward 13 at 12 per second.
    /// </summary>
    void SetVerticalModeSpeed()
    {
        switch (_playerState.state)
        {
            case PlayerState.CharacterState.ClimbingUp:
                speed = _climbUpSpeed;
                xSpeed = 0;
                break;
            case PlayerState.CharacterState.ClimbingDown:
                speed = -_climbDownSpeed;
                xSpeed = 0;
                break;
            case PlayerState.CharacterState.StoppingOnTheRope:
                speed = 0f;
                xSpeed = 0;
                break;
            case PlayerState.CharacterState.JumpingLeft:
            case PlayerState.CharacterState.JumpingRight:
                {
                    if (_playerState.isClimbingDown)
                    {
                        speed = 0f;
                    }
                    else if (_playerState.isClimbingUp)
                    {
                        speed = _climbUpSpeed;
                    }
                }
                break;
            default:
                speed = Mathf.MoveTowards(speed, _climbUpSpeed, Time.deltaTime * 12);
                break;
        }
    }

    void SetVerticalModeVSpeed()
    {
        switch (_playerState.state)
        {
            case PlayerState.CharacterState.ClimbingUp:
                vSpeed = 0f;
                break;
            case PlayerState.CharacterState.ClimbingDown:
                vSpeed = 0f;
                break;
            // Sinks toward -10 at 15 per second while stopped on the rope.
            case PlayerState.CharacterState.StoppingOnTheRope:
                vSpeed = Mathf.MoveTowards(vSpeed, -10, Time.deltaTime * 15);
                break;
            default:
                vSpeed -= _gravity * Time.deltaTime;
                vSpeed = Mathf.Max(vSpeed, -_horizontalMaxVspeed);
                break;
        }
    }

    /// <summary>
    /// The climb speed is applied along the old up axis; the rotation is then reset to face +Z.
    /// Since that rotation is the identity, the final TransformDirection leaves xSpeed along world
    /// X.
    /// </summary>
    void ProcessVerticalMotion()
    {
        climbVector = _transform.TransformDirection(Vector3.up);

        if (climbVector.magnitude > 1)
        {
            climbVector.Normalize();
        }

        climbVector *= speed;
        _transform.rotation = Quaternion.LookRotation(Vector3.forward);
        climbVector = new Vector3(xSpeed, climbVector.y + vSpeed, climbVector.z);
        climbVector = _transform.TransformDirection(climbVector);
        controller.Move(climbVector * Time.deltaTime);

    }

    void SetZJumpingModeSPeed()
    {
        speed = jumpingPadHSpeed;

    }

    void SetZJumpingModeVerticalSpeed()
    {
        vSpeed -= _gravity * Time.deltaTime;
        vSpeed = Mathf.Max(vSpeed, -_horizontalMaxVspeed);
    }

    /// <summary>
    /// The pad direction is scaled by the pad speed, the character faces the z part of that
    /// direction, and vSpeed is added on the up axis.
    /// </summary>
    void ProcessZJumpinglMotion()
    {
        zJumpVector = _transform.TransformDirection(_zJumpingForwardVector);

        if (zJumpVector.magnitude > 1)
        {
            zJumpVector.Normalize();
        }

        zJumpVector *= speed;

        Vector3 forwardVector = new Vector3(0, 0, _zJumpingForwardVector.z);
        _transform.rotation = Quaternion.LookRotation(forwardVector);
        zJumpVector = new Vector3(zJumpVector.x, zJumpVector.y + vSpeed, zJumpVector.z);
        zJumpVector = _transform.TransformDirection(zJumpVector);
        controller.Move(zJumpVector * Time.deltaTime);
    }
    #endregion

    #region ACTIONS_CALLBACK
    /// <summary>
    /// StopCoroutine by name cancels only coroutines started by name, as Stop does. The horizontal
    /// push is reversed, and the vertical speed reaches a height of ySpeed: ySpeed 2 gives
    /// sqrt(200) ≈ 14.1.
    /// </summary>
    void PlayerFinalMovement(float xSpeed, float ySpeed)
    {
        StopCoroutine("ProcessStop");
        speed = -xSpeed;
        vSpeed = Mathf.Sqrt(2 * ySpeed * _gravity);
    }

    void EndOfLevel()
    {
        _endOfLevel = true;
        speed = _runSpeed;
    }

    /// <summary>
    /// Enabling eases the fly speed limit to 5; disabling eases it back to the value captured in
    /// Awake.
    /// </summary>
    void ChangeWindSpeed(bool enable, float windSpeed)
    {
        if (enable)
            StartCoroutine(ChangeFlyMaxSpeed(5f));
        else
        {
            StartCoroutine(ChangeFlyMaxSpeed(_defaultFlyMaxVSpeed));
        }
    }

    /// <summary>
    /// t grows by 3 per second, so the change takes about a third of a second; the final assignment
    /// lands exactly on the target.
    /// </summary>
    IEnumerator ChangeFlyMaxSpeed(float target)
    {
        float _t = 0;
        float _speed = 3;
        float _tempVal = _flyMaxVSpeed;
        while (_t < 1f)
        {
            _t += Time.deltaTime * _speed;
            _flyMaxVSpeed = Mathf.Lerp(_tempVal, target, _t);
            yield return null;
        }

        _flyMaxVSpeed = target;
    }


    /// <summary>
    /// A shorter, wider capsule (1.75 by 0.85) is used in flight, and the character faces +X.
    /// </summary>
    void FlyMode(bool canFly)
    {
        controller.height = (canFly ? 1.75f : 2f);
        controller.radius = (canFly ? 0.85f : 0.5f);

        if (canFly)
        {
            _transform.rotation = Quaternion.LookRotation(Vector3.right);
        }
    }

    /// <summary>
    /// Meant to be called every frame while rising: it moves vSpeed toward the fly limit at 90 per
    /// second.
    /// </summary>
    public void LiftUp()
    {
        vSpeed = Mathf.MoveTowards(vSpeed, _flyMaxVSpeed, Time.deltaTime * _liftUpSpeedMult);
    }

    /// <summary>
    /// sqrt(2 × 3 × 50) ≈ 17.3 upward.
    /// </summary>
    public void DoubleJump()
    {
        vSpeed = Mathf.Sqrt(2 * _doubleJumpSpeed * _gravity);
    }

    public void Jump()
    {
        // A rollTime that differs from its default means a roll is under way, so roll speed drops
        // back to run speed.
        if (rollTime != _rollTimeDefault)
        {
            speed = _runSpeed;
        }

        float additionalJumpSpeed = 0;
        float calculatedAngle = 0;

        // Only a positive value, after the sign flip by facing, adds to the launch. A base of
        // sqrt(2 × 4.2 × 50) ≈ 20.5 with a value of 10 gives 30.5.
        calculatedAngle = -_detectCollider.GroundAngle() * _rotationDirection;

        if (calculatedAngle > 0)
        {
            additionalJumpSpeed = calculatedAngle;
        }

        vSpeed = Mathf.Sqrt(2 * _jumpSpeed * _gravity) + additionalJumpSpeed;

        StopCoroutine("ProcessStop");
    }

    /// <summary>
    /// Listeners get the rope first, then the attachment state is cleared. The jump is sqrt(2 × 4 ×
    /// 50) = 20 up, and the horizontal speed is half the current x velocity, signed by facing.
    /// </summary>
    public void JumpFromSwingingRope()
    {
        if (OnJumpFromSwingingRope != null)
            OnJumpFromSwingingRope.Invoke(_currentRope);

        _ropeTransform = null;

        _difference = 0;
        _yPos = 0;
        _hasReachedToEnd = false;
        vSpeed = Mathf.Sqrt(2 * _jumpFromRopeVSpeed * _gravity);
        _jumpFromRopeHSpeed = controller.velocity.x / 2 * _rotationDirection;
    }

    /// <summary>
    /// Turns forward speed into vertical speed; leaving a climb at 13 becomes vSpeed 13 with speed
    /// 0.
    /// </summary>
    void HorizontalMode(bool reverseDirection)
    {
        if (reverseDirection)
        {
            ReverseDirection();
        }

        vSpeed = speed;
        speed = 0f;
    }

    public void PadJump()
    {
        vSpeed = Mathf.Sqrt(2 * jumpingPadVSpeed * _gravity);
    }

    /// <summary>
    /// Lerps speed to 0 over stopDuration, adding deltaTime / stopDuration to t each frame. It also
    /// sets the blend rate the default branch uses after stopping. On ice it takes 1 s instead of
    /// 0.25 s.
    /// </summary>
    public IEnumerator ProcessStop()
    {
        stopDuration = _defaultStopDuration;
        _speedBlendMult = _defaultSpeedBlendMult;
        if (_detectCollider.CheckForIceGround() && !_endOfLevel)
        {
            stopDuration = _iceStopDuration;
            _speedBlendMult = _iceSpeedBlendMult;
        }

        float targetSpeed = 0f;
        float currentSpeed = speed;

        if (_endOfLevel)
        {
            currentSpeed = _runSpeed;
        }

        float t = 0f;
        while (t < 1f)
        {
            t += Time.deltaTime * (1f / stopDuration);
            speed = Mathf.Lerp(currentSpeed, targetSpeed, t);
            yield return null;
        }
    }

    /// <summary>
    /// Releases any rope without raising OnJumpFromSwingingRope, then realigns the rotation.
    /// </summary>
    void Reset()
    {
        speed = _runSpeed;
        vSpeed = -15f;
        _boostSpeed = 0f;
        if (_ropeTransform != null)
        {
            _ropeTransform = null;
            _difference = 0;
            _yPos = 0;
            _hasReachedToEnd = false;
        }

        RotateCharacter();
    }

    void ReverseRunningDirection()
    {
        speed = 0f;
        ReverseDirection();
    }

    public void ReverseDirection()
    {
        rotDirection *= -1;
    }

    /// <summary>
    /// Restoring rollTime restarts the Rolling countdown in SetHorizontalModeTiming.
    /// </summary>
    public void Roll()
    {
        if (rollTime != _rollTimeDefault)
        {
            rollTime = _rollTimeDefault;
        }

        speed = _rollingSpeed;
    }

    public void RollToGround()
    {
        if (rollTime != _rollTimeDefault)
        {
            rollTime = _rollTimeDefault;
        }

        speed = _rollingSpeed;
        // -50 matches the default fall cap, so Rolling's gravity branch keeps it unchanged.
        vSpeed = -50f;
    }

    /// <summary>
    /// Casts 3 units down from 1 unit below the transform against layer 0 only. On a hit, forward
    /// is built along the slope: on flat ground, with normal (0,1,0) facing +X, newRight is
    /// (0,0,-1) and newForward is (1,0,0). Only the pitch is smoothed; yaw changes at once.
    /// </summary>
    void RotateCharacter()
    {
        if (_ropeTransform == null)
        {
            Quaternion newRotation;

            RaycastHit hit;
            int defaultLayer = 0;
            int mask = 1 << defaultLayer;
            if (Physics.Raycast(_transform.position - _transform.up, Vector3.up * -1, out hit, 3f, mask))
            {
                Vector3 projected = new Vector3(0f, hit.normal.y, 0f);
                Vector3 newRight = Vector3.Cross(projected, Vector3.right * _rotationDirection);
                Vector3 newForward = Vector3.Cross(newRight, hit.normal);

                newRotation = Quaternion.LookRotation(newForward, hit.normal);
            }
            else
            {
                newRotation = Quaternion.LookRotation(Vector3.right * _rotationDirection);
            }

            #region SMOOTH_ROTATION
            Vector3 newEulerAngles = newRotation.eulerAngles;
            float xAngle;
            // After a direction flip, the pitch snaps and the previous direction catches up, so
            // smoothing does not sweep through the turn.
            if (_prevRotationDirection == _rotationDirection)
            {
                xAngle = Mathf.SmoothDampAngle(_transform.eulerAngles.x, newEulerAngles.x, ref _xRotationRefVelocity, 0.1f);
            }
            else
            {
                _prevRotationDirection *= -1;
                xAngle = newEulerAngles.x;
            }
            #endregion
            // The rotation is not written while the game is paused.
            if (Time.timeScale > 0f)
            {
                _transform.rotation = Quaternion.Euler(xAngle, newEulerAngles.y, 0f);
            }
        }
        else if (_ropeTransform != null)
        {
            // On a rope, the pitch is the mirrored z angle of the grabbed part, signed by facing;
            // it is smoothed over 0.05 s until 0.5 s after the grab.
            Quaternion needsRotation = Quaternion.LookRotation(Vector3.right * _rotationDirection);
            Quaternion grabbedRopeRotation = _currentRopePart.rotation;
            Vector3 calculatedRotation = new Vector3(grabbedRopeRotation.eulerAngles.x, needsRotation.eulerAngles.y, grabbedRopeRotation.eulerAngles.z * _rotationDirection);
            float result;
            if (Time.time - _ropeGrabbedTime > _lockToRotationTime)
            {
                result = 360 - calculatedRotation.z;
            }
            else
            {
                result = Mathf.SmoothDampAngle(_transform.eulerAngles.x, 360 - calculatedRotation.z, ref _xRotationRefVelocity, 0.05f);
            }

            _transform.rotation = Quaternion.Euler(result, calculatedRotation.y, 0);
        }
    }

    /// <summary>
    /// On ice, speed starts at 0 and the default branch ramps it up at 30 per second; otherwise it
    /// snaps to 16.
    /// </summary>
    public void Run()
    {
        StopCoroutine("ProcessStop");

        if (!_detectCollider.CheckForIceGround())
        {
            speed = _runSpeed;
        }
        else
        {
            _speedBlendMult = _iceSpeedBlendMult;
            speed = 0f;
        }
    }

    void Slide(bool currentState)
    {
        StartCoroutine(SlideModeCheck(currentState));
    }

    /// <summary>
    /// Waits until the controller is grounded before switching the boost of 14 on or off, so a
    /// change in mid-air takes effect on landing.
    /// </summary>
    IEnumerator SlideModeCheck(bool state)
    {
        while (!controller.isGrounded)
        {
            yield return null;
        }

        if (!state)
        {
            _boostSpeed = 0;
        }
        else
        {
            _boostSpeed = _slidingExtraSpeed;
        }
    }

    /// <summary>
    /// Started by name so that Run, Jump and PlayerFinalMovement can cancel it with
    /// StopCoroutine("ProcessStop").
    /// </summary>
    public void Stop()
    {
        StartCoroutine("ProcessStop");
    }

    /// <summary>
    /// Only works in the air. It resets the wall-slide values, flips the direction, and launches
    /// with the sign of wallJumpVSpeed: 2 gives +14.1, and -2 gives -14.1.
    /// </summary>
    public void WallJump()
    {
        if (!controller.isGrounded)
        {
            _wallSlideStartSpeed = _wallSlideDefaultSpeed;
            waitTimeBeforeWallSlide = _waitTimeDefault;
            ReverseDirection();

            if (wallJumpVSpeed > 0)
            {
                vSpeed = Mathf.Sqrt(2 * wallJumpVSpeed * _gravity);
            }
            else
            {
                vSpeed = -Mathf.Sqrt(2 * Mathf.Abs(wallJumpVSpeed) * _gravity);
            }
        }
    }

    void PullUpExit()
    {
        // A pad jump keeps its own speeds instead of the exit values.
        if (_playerState.state == PlayerState.CharacterState.PadJumping)
        {
            return;
        }

        vSpeed = -15f;
        speed = 10f;
    }

    void SwimMode(bool canSwim)
    {
        controller.height = (canSwim ? 1.75f : 2f);
        controller.radius = (canSwim ? 0.85f : 0.5f);

        if (canSwim)
        {
            _transform.rotation = Quaternion.LookRotation(Vector3.right);
        }
        else
        {
            // Leaving water launches at sqrt(24 × 50) ≈ 34.6 upward, with the pad speed set to run
            // speed.
            jumpingPadHSpeed = _runSpeed;
            vSpeed = Mathf.Sqrt(24f * _gravity);
        }
    }

    /// <summary>
    /// xSpeed and vSpeed here feed ProcessVerticalMotion; negative xSpeed moves toward world -X.
    /// </summary>
    public void JumpLeftDown()
    {
        xSpeed = -_jumpDownHSpeed;
        vSpeed = _jumpDownVSpeed;
    }

    /// <summary>
    /// Faces left, applies the half-height hop, and sets a forward speed of 15.
    /// </summary>
    public void JumpLeftDownToGround()
    {
        SetJumpLeftToGroundSpeed();

        speed = _jumpDownHSpeed;
    }

    public void JumpLeftUp()
    {
        xSpeed = -_jumpUpHSpeed;
        vSpeed = _jumpUpVSpeed;
    }

    public void JumpLeftUpToGround()
    {
        SetJumpLeftToGroundSpeed();
    }

    public void JumpRightDown()
    {
        xSpeed = _jumpDownHSpeed;
        vSpeed = _jumpDownVSpeed;
    }

    public void JumpRightDownToGround()
    {
        SetJumpRightToGroundSpeed();

        speed = _jumpDownHSpeed;
    }

    public void JumpRightUp()
    {
        xSpeed = _jumpUpHSpeed;
        vSpeed = _jumpUpVSpeed;
    }

    public void JumpRightUpToGround()
    {
        SetJumpRightToGroundSpeed();
    }

    /// <summary>
    /// Turns to face +X, then hops with half the normal jump height: sqrt(2 × 4.2 / 2 × 50) =
    /// sqrt(210) ≈ 14.5.
    /// </summary>
    void SetJumpRightToGroundSpeed()
    {
        if (rotDirection != 1)
        {
            ReverseDirection();
        }

        RotateCharacter();
        vSpeed = Mathf.Sqrt(2 * _jumpSpeed / 2 * _gravity);
    }

    void SetJumpLeftToGroundSpeed()
    {
        if (rotDirection != -1)
        {
            ReverseDirection();
        }

        RotateCharacter();
        vSpeed = Mathf.Sqrt(2 * _jumpSpeed / 2 * _gravity);
    }

    void CurrentForwardVector(Vector3 newVector)
    {
        _zJumpingForwardVector = newVector.normalized;
    }

    /// <summary>
    /// Stops the jump if it ends in the air, then snaps z to the target while keeping x and y.
    /// </summary>
    void ZPadJumpEnd(Vector3 targetPosition)
    {
        if (!controller.isGrounded)
        {
            vSpeed = 0f;
            speed = 0f;
        }

        controller.Move(new Vector3(_transform.position.x, _transform.position.y, targetPosition.z) - _transform.position);
    }

    /// <summary>
    /// zJumpVSpeed is treated as a height; zJumpSpeed becomes the ZJumping forward speed.
    /// </summary>
    void ZPadJumpStart(float zJumpVSpeed, float zJumpSpeed, bool reverse)
    {
        vSpeed = Mathf.Sqrt(2 * zJumpVSpeed * _gravity);
        jumpingPadHSpeed = zJumpSpeed;

        if (reverse)
        {
            ReverseDirection();
        }
    }

    /// <summary>
    /// Draws, in red, the same downward ray RotateCharacter casts, and a short blue ray along +Z.
    /// </summary>
    void ShowRays()
    {
        Debug.DrawRay(_transform.position - _transform.up, Vector3.up * -3, Color.red);
        Debug.DrawRay(_transform.position, Vector3.forward * .7f, Color.blue);
    }
    #endregion
}
