/*
 * Moves this camera rig each LateUpdate to trail the object tagged Player, and aims the main
 * camera, taking offsets, smoothing and angles from the player's mode and state. Each frame,
 * GetPlayerState refreshes facing and the remembered anchor point, and ProcessTargetPosition adds
 * eased x, y and z offsets to an anchored or live point. SmoothDamp then moves the rig there and
 * ClampPosition may pull its height back. Last, the main camera's local pitch and yaw are damped
 * toward mode-based angles. Static game events set override flags, latches and the anchor between
 * frames, so their effects appear on the next LateUpdate.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	/// <summary>
	/// These are latches read through runUpward and runDownward: they stay set while airborne and
	/// clear only when the controller is grounded.
	/// </summary>
	bool _runUpward;
	bool _runDownWard;

	float _xDistance;
	/// <summary>
	/// X offsets are lead distances, signed by facing in ProcessXOffset; fields here with no
	/// initializer, such as the idle and swinging ones, stay 0.
	/// </summary>
	float _startingXOffset = 8f;
	float _defaultXOffset = 2f;
	float _idleXOffset;
	float _flyingXOffset = 4f;
	float _slidingXOffset = 5f;
	float _swingingXOffset;
	/// <summary>
	/// The Temp fields hold the currently applied values, which the Process methods ease toward
	/// their targets each frame.
	/// </summary>
	float _xOffsetTemp;
	
	float _yDistance;
	float _startingYOffset;
	float _defaultYOffset = 2f;
	float _climbUpYOffset = 10f;
	float _climbDownYOffset = 2f;
	float _wallJumpYOffset = 2f;
	float _endOfLevelYOffset = 3f;
	float _swingingYOffset;
	float _flyingYOffset;
	float _yOffsetTemp;
	
	float _zDistance;
	float _defaultZOffset = 22f;
	float _deathZOffset = 15f;
	float _startUpZOffset = 15f;
	float _endOfLevelZOffset = 12f;
	float _zOffsetTemp;

	float _blendMult;
	float _defaultBlendMult = 15f;
	float _deadBlendMult = 2.5f;
	float _glideBlendMult = 3.75f;
	
	float _smoothness;
	float _defaultSmoothness = 0.3f;
	float _flyFollowSmoothness = 0.45f;
	float _cameraSmoothness;
	float _cameraDefaultSmoothness = 0.6f;
	float _cameraDeadSmoothness = 2.4f;
	float _camaraSwingingSmoothness = 0.2f;

	float _xRotation;
	float _cameraDefaultXRot;
	float _cameraClimbingUpXRot = 40f;
	float _cameraClimbingDownXRot = 20f;
	float _cameraWallJumpXRot = 5f;
	float _cameraDeadXRot = 10f;
	float _xRotationTemp;
	
	float _yRotation;
	float _cameraIdleYRot;
	float _cameraDefaultYRot = 20f;
	float _cameraSwingingYRot = 10f;
	float _yRotationTemp;

	bool _canFollow = true;
	
	Transform _target;
	Transform _mainCamTransform;
	Transform _transform;

	bool _zoomingInOut;
	bool _changingXOffset;
	bool _changingYOffset;
	bool _reset;
	bool _canClampCameraPos;
	/// <summary>
	/// ClampPosition divides this by the screen aspect, so at 16:9 (about 1.78) the rig may sit at
	/// most about 4.49 units above or below the player.
	/// </summary>
	float _cameraYClampThreshold = 8f;
	Vector3 _vel = Vector3.zero;
	/// <summary>
	/// _lastYPos is a full anchor point: its x and y hold the camera still during swinging, death
	/// or between ground contacts, and its y is the reference for detecting rising or falling.
	/// </summary>
	Vector3 _lastYPos;
	Vector3 _resetPosition = Vector3.zero;
	float _yPos;
	float _cameraXRotVel;
	float _cameraYRotVel;
	Vector3 _targetPosition;
	Vector3 _targetPositionEdited;
	Quaternion _targetRotation;
	
	int _rotationDirection;
	int _resetRotDirection;

	bool _followCharacter;
	bool _climbingUp;

	PlayerMotor _playerMotor;
	PlayerState _playerState;
	DetectCollider _detectCollider;

	float _cameraMainAspect;

	bool _isSliding;


	int _groundFlySwimLayerMask;
	float _maxGroundRange = 18f;
	float _limitToGround = 13f;
	RaycastHit _hitInfoUpper;
	RaycastHit _hitInfoLower;
	float _flySwimCenterPoint;

	/// <summary>
	/// This is the SmoothDamp time for the rig position: 0.45 s in Fly or Swim and 0.3 s otherwise,
	/// re-read every frame so mode changes apply at once.
	/// </summary>
	float smoothness
	{
		get
		{
			if (_playerState.mode == PlayerState.CharacterMode.Fly || _playerState.mode == PlayerState.CharacterMode.Swim)
				_smoothness = _flyFollowSmoothness;
			else
				_smoothness = _defaultSmoothness;
			return _smoothness;
		}
	}

	/// <summary>
	/// Damping time for the main camera's pitch and yaw: 0.2 s while swinging in Horizontal mode,
	/// 2.4 s in Dead mode so the death view turns slowly, and 0.6 s otherwise.
	/// </summary>
	float cameraSmoothness
	{
		get
		{
			if (_playerState.mode == PlayerState.CharacterMode.Horizontal)
			{
				if (_playerState.state == PlayerState.CharacterState.Swinging)
					_cameraSmoothness = _camaraSwingingSmoothness;
				else
					_cameraSmoothness = _cameraDefaultSmoothness;
			}
			else if (_playerState.mode == PlayerState.CharacterMode.Dead)
				_cameraSmoothness = _cameraDeadSmoothness;
			else
				_cameraSmoothness = _cameraDefaultSmoothness;
			
			return _cameraSmoothness;
		}
	}

	/// <summary>
	/// Offsets ease at this many units per second. For example, the z offset set to 15 in Awake
	/// reaches 22 in about 0.47 s at the default 15, or in 2.8 s at the dead rate 2.5.
	/// </summary>
	float blendMult
	{
		get
		{
			switch (_playerState.state)
			{
			case PlayerState.CharacterState.Dead:
				_blendMult = _deadBlendMult;
				break;
				
			case PlayerState.CharacterState.Gliding:
				_blendMult = _glideBlendMult;
				break;

			default:
				_blendMult = _defaultBlendMult;
				break;

			}
			return _blendMult;
		}
	}

	/// <summary>
	/// While a trigger override flag is set, the getter returns the value stored by the setter;
	/// otherwise each read recomputes it from the mode. yDistance and zDistance follow the same
	/// pattern with their own flags.
	/// </summary>
	float xDistance
	{
		get
		{
			if (!_changingXOffset)
				_xDistance = XDistance();
			return _xDistance;
		}
		set
		{
			_xDistance = value;
		}
	}

	float yDistance
	{
		get
		{
			if (!_changingYOffset)
				_yDistance = YDistance();
			return _yDistance;	
		}
		set
		{
			_yDistance = value;
		}
	}
	
	public float zDistance
	{
		get
		{
			if (!_zoomingInOut)
				_zDistance = ZDistance();
			return _zDistance;	
		}
		set
		{
			_zDistance = value;
		}
	}

	float xRotation
	{
		get
		{
			_xRotation = XRotation();
			return _xRotation;
		}
	}

	float yRotation
	{
		get
		{
			_yRotation = YRotation();
			return _yRotation;
		}
		set
		{
			_yRotation = value;
		}
	}

	/// <summary>
	/// Reading this updates the latch: while wall jumping is allowed and the controller is
	/// airborne, rising above the anchor height sets it. Only ground clears it, so it can stay true
	/// through a later fall.
	/// </summary>
	bool runUpward
	{
		get
		{
			if (_playerState.canWallJump && !_playerMotor.controller.isGrounded)
			{
				if (_playerMotor.controller.transform.position.y > _lastYPos.y)
					_runUpward = true;
			}
			else if (_playerMotor.controller.isGrounded)
				_runUpward = false;

			return _runUpward;
		}
	}

	/// <summary>
	/// This mirrors runUpward for falling below the anchor. Both latches can be set in one airborne
	/// stretch, and callers test runUpward first.
	/// </summary>
	bool runDownward
	{
		get
		{
			if (_playerState.canWallJump && !_playerMotor.controller.isGrounded)
			{
				if (_playerMotor.controller.transform.position.y < _lastYPos.y)
					_runDownWard = true;
			}
			else if (_playerMotor.controller.isGrounded)
				_runDownWard = false;

			return _runDownWard;
		}
	}

	/// <summary>
	/// In Horizontal mode each read recomputes the value, so assignments from event handlers last
	/// only until then. It is true when the player drops below the anchor or pad jumps, except
	/// while swinging. PullUp forces true, and other modes keep the last assigned value.
	/// </summary>
	bool followCharacter
	{
		get
		{
			if (_playerState.mode == PlayerState.CharacterMode.Horizontal)
			{
				if (_playerMotor.controller.transform.position.y < _lastYPos.y || _playerState.state == PlayerState.CharacterState.PadJumping) 
				{
					if (_playerState.state != PlayerState.CharacterState.Swinging)
						_followCharacter = true;
					else
						_followCharacter = false;
				}
				else if (_playerMotor.controller.isGrounded)
					_followCharacter = false;
				else
					_followCharacter = false;
			}
			else if (_playerState.mode == PlayerState.CharacterMode.PullUp)
				_followCharacter = true;
			
			return _followCharacter;
		}
		set
		{
			_followCharacter = value;
		}
	}

	/// <summary>
	/// Touching ground re-enables clamping; climbing, leaving fly or swim mode and swinging disable
	/// it until the next grounded read.
	/// </summary>
	bool canClampCameraPos
	{
		get
		{
			if (_playerMotor.controller.isGrounded)
				_canClampCameraPos = true;
			
			return _canClampCameraPos;
		}
		set
		{
			_canClampCameraPos = value;
		}
	}

	void Awake()
	{
		_transform = gameObject.transform;
		// This needs an object tagged Player that carries PlayerMotor, PlayerState and
		// DetectCollider, and a main camera; otherwise later member access throws.
		_playerMotor = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMotor>();
		_playerState = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerState>();
		_detectCollider = GameObject.FindGameObjectWithTag("Player").GetComponent<DetectCollider>();
		_target = GameObject.FindGameObjectWithTag("Player").transform;

		_mainCamTransform = Camera.main.transform;

		_cameraMainAspect = Camera.main.aspect;

		// one time only value assignment when WE START GAME
		_transform.position = _target.position + new Vector3(0, _defaultYOffset, -_startUpZOffset);
		// Starting the z offset at 15 makes the first frames zoom out toward 22 at blendMult speed
		// instead of jumping.
		_zOffsetTemp = _startUpZOffset;

		followCharacter = false;
		canClampCameraPos = true;
		// With _reset true, the target uses the live player position until GetPlayerState first
		// records an anchor.
		_reset = true;

		int groundFlySwimLayer = LayerMask.NameToLayer("GroundFlySwim");

		// This single-bit mask lets the raycasts in CameraYPos hit only that layer.
		_groundFlySwimLayerMask = 1 << groundFlySwimLayer;
	}

	/// <summary>
	/// The events are static, so each subscription is removed in OnDisable; otherwise a disabled or
	/// destroyed rig would keep receiving calls.
	/// </summary>
	void OnEnable()
	{
		PlayerMotor.OnClimbUpEnter += ClimbUpDown;
		PlayerMotor.OnClimbDownEnter += ClimbUpDown;
		PlayerState.OnHorizontalMode += HorizontalMode;
		PlayerState.OnCameraToDefault += CameraToDefault;
		PlayerMotor.OnSwinging += Swing;
		FlyModeTrigger.OnFlyMode += Fly;
		SwimModeTrigger.OnSwimMode += Fly;
		DeathTrigger.OnPlayerIsDead += Dead;
		GameManager.OnResetCharacter += Reset;
		ZoomInOut.OnZoomInOut += CameraZoomInOut;
		EndOfLevelTrigger.OnEndOfLevel += FinalZoom;
		ZoomInOut.OnZoomToDefault += CameraZoomToDefault;
		XOffsetChangeTrigger.OnChangeXOffset += ChangeXOffset;
		XOffsetChangeTrigger.OnXOffsetToDefault += XOffsetToDefault;
		YOffsetChangeTrigger.OnChangeYOffset += ChangeYOffset;
		YOffsetChangeTrigger.OnYOffsetToDefault += YOffsetToDefault;
		CheckPointTrigger.CheckPointPosition += CheckPoint;
		SlidingTrigger.OnSliding += PlayerIsSliding;
	}


	void OnDisable()
	{
		PlayerMotor.OnClimbUpEnter -= ClimbUpDown;
		PlayerMotor.OnClimbDownEnter -= ClimbUpDown;
		PlayerState.OnHorizontalMode -= HorizontalMode;
		PlayerState.OnCameraToDefault -= CameraToDefault;
		PlayerMotor.OnSwinging -= Swing;
		FlyModeTrigger.OnFlyMode -= Fly;
		SwimModeTrigger.OnSwimMode -= Fly;
		DeathTrigger.OnPlayerIsDead -= Dead;
		GameManager.OnResetCharacter -= Reset;
		ZoomInOut.OnZoomInOut -= CameraZoomInOut;
		EndOfLevelTrigger.OnEndOfLevel -= FinalZoom;
		ZoomInOut.OnZoomToDefault -= CameraZoomToDefault;
		XOffsetChangeTrigger.OnChangeXOffset -= ChangeXOffset;
		XOffsetChangeTrigger.OnXOffsetToDefault -= XOffsetToDefault;
		YOffsetChangeTrigger.OnChangeYOffset -= ChangeYOffset;
		YOffsetChangeTrigger.OnYOffsetToDefault -= YOffsetToDefault;
		CheckPointTrigger.CheckPointPosition -= CheckPoint;
		SlidingTrigger.OnSliding -= PlayerIsSliding;
	}
	
	void LateUpdate()
	{
		// LateUpdate runs after the player has moved. This call must come first because the facing
		// and anchor it sets are read by every later step.
		GetPlayerState();

		ProcessCamera();

		DrawRay();
	}

	void ProcessCamera()
	{
		ProcessTargetPosition();
		ProcessTargetRotation();

		if (_canFollow)
			_transform.position = Vector3.SmoothDamp(_transform.position, _targetPosition, ref _vel, smoothness);

		ClampPosition();

		float speed = 2f;
		// The rig closes 2 × deltaTime of the remaining angle each frame, about 3% at 60 fps.
		_transform.rotation = Quaternion.Lerp(_transform.rotation, _targetRotation, Time.deltaTime * speed);
		
		ProcessMainCameraRotation();
	}

	void ProcessTargetPosition()
	{
		Vector3 xOffset = ProcessXOffset();
		Vector3 yOffset = ProcessYOffset();
		Vector3 zOffset = ProcessZOffset();

		float targetXPosition = ProcessTargetXPosition();
		float targetYPosition = ProcessTargetYPosition();
		float targetZPosition = ProcessTargetZPosition();

		_targetPositionEdited = new Vector3(targetXPosition, targetYPosition, targetZPosition);

		// Each axis of the base point is chosen first, so x or y can stay frozen at the anchor
		// while the offsets keep easing.
		_targetPosition = _targetPositionEdited + xOffset + yOffset + zOffset;
	}

	float ProcessTargetXPosition()
	{
		float _tX;

		switch (_playerState.mode)
		{
		case PlayerState.CharacterMode.Horizontal:
			// While swinging, the horizontal target stays at the anchor x, which Swing sets to the
			// rope position.
			if (_playerState.state == PlayerState.CharacterState.Swinging)
				_tX = _lastYPos.x;
			else
				_tX = _target.position.x;
			
			break;
			
		case PlayerState.CharacterMode.Dead:
			// After a death, x holds at the anchor stored by Dead, unless a reset has happened and
			// no anchor has been recorded since.
			if (!_reset)
				_tX = _lastYPos.x;
			else
				_tX = _target.position.x;
			
			break;

			
		default:
			_tX = _target.position.x;
			break;
		}
		return _tX;
	}

	float ProcessTargetYPosition()
	{
		switch (_playerState.mode)
		{
		case PlayerState.CharacterMode.Starting:
		case PlayerState.CharacterMode.Horizontal:
			// After leaving a rope, the height eases at 15 units per second instead of snapping
			// from the rope anchor.
			if (_playerState.state == PlayerState.CharacterState.JumpingFromRope)
				_yPos = Mathf.MoveTowards(_yPos, _target.position.y, Time.deltaTime * 15f);
			else if (followCharacter || runUpward || runDownward)
			{
				if (_playerState.state != PlayerState.CharacterState.Swinging)
					_yPos = _target.position.y;
				else if (!_reset)
					_yPos = _lastYPos.y;
				else
					_yPos = _target.position.y;
			}
			else if (!_reset)
				_yPos = _lastYPos.y;
			else
				_yPos = _target.position.y;
			
			break;

		case PlayerState.CharacterMode.Fly:
		case PlayerState.CharacterMode.Swim:
			// This eases toward the corridor height from CameraYPos at 15 units per second.
			_yPos = Mathf.MoveTowards(_yPos, CameraYPos(), Time.deltaTime * 15f);

			break;

		case PlayerState.CharacterMode.Vertical:
		case PlayerState.CharacterMode.ZJumping:
			_yPos = _target.position.y;
			break;

		case PlayerState.CharacterMode.PullUp:
			_yPos = _target.position.y;
			break;

		// Unlisted modes, such as Dead, hold the height at the anchor y.
		default:
			_yPos = _lastYPos.y;
			break;
		}

		return _yPos;
	}

	float ProcessTargetZPosition()
	{
		return _target.position.z;
	}

	void ProcessTargetRotation()
	{
		//rotates the camera in a desired follow position
		float speed = 1000;
		// This converts 1000 degrees per second to radians, about 0.29 rad per frame at 60 fps, so
		// the look direction reaches world forward almost at once.
		float step = speed * Time.deltaTime * Mathf.Deg2Rad;
		
		Vector3 newDir = Vector3.RotateTowards(_transform.forward, Vector3.forward, step, 0f);
		_targetRotation = Quaternion.LookRotation(newDir);
	}

	Vector3 ProcessXOffset()
	{
		_xOffsetTemp = Mathf.MoveTowards(_xOffsetTemp, xDistance, Time.deltaTime * blendMult);

		// The facing sign puts the lead on the side the player faces; for example, a 2 offset
		// becomes -2 on x when _rotationDirection is -1.
		return Vector3.right * _xOffsetTemp * _rotationDirection;
	}

	Vector3 ProcessYOffset()
	{
		_yOffsetTemp = Mathf.MoveTowards(_yOffsetTemp, yDistance, Time.deltaTime * blendMult);

		return Vector3.up * _yOffsetTemp;
	}

	Vector3 ProcessZOffset()
	{
		_zOffsetTemp = Mathf.MoveTowards(_zOffsetTemp, zDistance, Time.deltaTime * blendMult);

		return Vector3.back * _zOffsetTemp;
	}

	void ClampPosition()
	{
		if (canClampCameraPos)
		{
			float yClamp;
			Vector3 pos = _transform.position;
			
			float yThreshold = _cameraYClampThreshold / _cameraMainAspect;

			yClamp = Mathf.Clamp(pos.y, _target.position.y - yThreshold, _target.position.y + yThreshold);

			// Modes other than Horizontal and ZJumping are left unclamped.
			switch (_playerState.mode)
			{
			case PlayerState.CharacterMode.Vertical:
			case PlayerState.CharacterMode.Dead:
			case PlayerState.CharacterMode.EndOfLevel:
				break;

			case PlayerState.CharacterMode.Horizontal:
			case PlayerState.CharacterMode.ZJumping:
				// Reading followCharacter re-evaluates it in Horizontal mode, so only the y of the
				// damped position is limited while the player falls or pad jumps.
				if (followCharacter)
					_transform.position = new Vector3(pos.x, yClamp, pos.z);
				break;
			}
		}
	}

	void ProcessMainCameraRotation()
	{
		float xRot = ProcessCameraXRot();
		float yRot = ProcessCameraYRot();
		float zRot = _transform.localEulerAngles.z;
		
		// While time is stopped, the camera keeps its last rotation.
		if (Time.timeScale > 0)
			_mainCamTransform.localRotation = Quaternion.Euler(xRot, yRot, zRot);	
	}

	float ProcessCameraXRot()
	{
		// The velocity field carries damping state between frames, and SmoothDampAngle turns the
		// short way around 360 degrees.
		_xRotationTemp = Mathf.SmoothDampAngle(_xRotationTemp, xRotation, ref _cameraXRotVel, cameraSmoothness);
		
		return _xRotationTemp;
	}
	
	float ProcessCameraYRot()
	{
		// The yaw mirrors with facing; for example, the default 20 degrees becomes -20 when
		// _rotationDirection is -1.
		_yRotationTemp = Mathf.SmoothDampAngle(_yRotationTemp, yRotation * _rotationDirection, ref _cameraYRotVel, cameraSmoothness);

		return _yRotationTemp;
	}

	void CameraToDefault()
	{
		_lastYPos = _target.position;
	}

	void CheckPoint(Vector3 checkPointPosition, int rotDirection)
	{
		_resetPosition = checkPointPosition;
		_resetRotDirection = rotDirection;
	}

	/// <summary>
	/// This records the climb direction for YDistance and XRotation, and makes the camera follow
	/// vertically without clamping.
	/// </summary>
	void ClimbUpDown()
	{
		_climbingUp = _playerState.isClimbingUp;
		followCharacter = true;
		canClampCameraPos = false;
	}

	void Dead()
	{
		followCharacter = false;
		_lastYPos = _target.position;
	}

	/// <summary>
	/// Entering fly or swim mode follows the player, while leaving stops following and disables
	/// clamping; both cases reanchor at the player.
	/// </summary>
	void Fly(bool canFly)
	{
		if (canFly)
			followCharacter = true;
		else
		{
			canClampCameraPos = false;
			followCharacter = false;
		}

		_lastYPos = _playerMotor.controller.transform.position;
	}

	void HorizontalMode()
	{
		_climbingUp = false;
		followCharacter = false;
		_lastYPos = _playerMotor.controller.transform.position;
	}

	void Reset()
	{
		// Clears every override and snaps offsets and yaw to their defaults, so nothing eases
		// after a respawn.
		_zoomingInOut = false;
		_changingXOffset = false;
		_changingYOffset = false;
		_reset = true;

		Vector3 newPosition;

		// A checkpoint counts only when its position is not exactly zero and its direction is
		// nonzero; otherwise the player position is used with direction 1.
		if (_resetPosition != Vector3.zero && _resetRotDirection != 0)
		{
			newPosition = _resetPosition;
			_rotationDirection = _resetRotDirection;
		}
		else
		{
			newPosition = _target.position;
			_rotationDirection = 1;
		}

		_xOffsetTemp = _defaultXOffset;
		_yOffsetTemp = _defaultYOffset;
		_zOffsetTemp = _defaultZOffset;
		
		// This places the rig at newPosition + (2 × direction, 2, -22); for example, a checkpoint
		// at (10, 0, 0) with direction -1 gives (8, 2, -22).
		_transform.position = newPosition - new Vector3(-_defaultXOffset * _rotationDirection, -_defaultYOffset, _defaultZOffset);	

		_yRotationTemp = _cameraDefaultYRot * _rotationDirection;		
	}

	void Swing(Vector3 ropePosition)
	{
		followCharacter = false;
		_canClampCameraPos = false;
		// The anchor is set to the rope, so the camera holds still during the swing.
		_lastYPos = ropePosition;
	}
	
	void CameraZoomInOut(float newZDistance)
	{
		// The flag is set before the value so that zDistance's getter keeps the requested distance
		// until CameraZoomToDefault or Reset clears it.
		_zoomingInOut = true;
		zDistance = newZDistance;
	}

	void FinalZoom()
	{
		_zoomingInOut = true;
		// End of level zooms in to 12 through the same override.
		zDistance = _endOfLevelZOffset;
	}

	void CameraZoomToDefault()
	{
		_zoomingInOut = false;
	}

	void ChangeXOffset(float newXOffset)
	{
		_changingXOffset = true;
		xDistance = newXOffset;
	}

	void XOffsetToDefault()
	{
		_changingXOffset = false;
	}

	void ChangeYOffset(float newYOffset)
	{
		_changingYOffset = true;
		yDistance = newYOffset;
	}

	void YOffsetToDefault()
	{
		_changingYOffset = false;
	}

	void PlayerIsSliding(bool isSliding)
	{
		_isSliding = isSliding;
	}

	// helper methods

	void GetPlayerState()
	{
		// Facing is refreshed every frame.
		_rotationDirection = _playerMotor.rotDirection;
		// The anchor moves to the player in Horizontal mode when on or near ground or pad jumping,
		// and at any time in ZJumping; recording it ends the post-reset phase.
		if (_playerState.mode == PlayerState.CharacterMode.Horizontal && 
		   (_detectCollider.IsGroundedForCameraLastYPosition() || _playerMotor.controller.isGrounded || _playerState.state == PlayerState.CharacterState.PadJumping) || 
		   _playerState.mode == PlayerState.CharacterMode.ZJumping)
		{
			_lastYPos = _playerMotor.controller.transform.position;
			_reset = false;
		}
	}

	float XDistance()
	{
		float _xD;

		switch (_playerState.mode)
		{
		case PlayerState.CharacterMode.Horizontal:
			// Stopping and wall states use the idle lead, which is 0, and Starting uses 8 for a
			// wider opening shot.
			if (_playerState.state == PlayerState.CharacterState.Stopping || 
			    _playerState.state == PlayerState.CharacterState.OnTheWall ||
			    _playerState.state == PlayerState.CharacterState.SlidingOnTheWall)
				_xD = _idleXOffset;
			else if (_playerState.state == PlayerState.CharacterState.Swinging)
				_xD = _swingingXOffset;
			else if (_isSliding)
				_xD = _slidingXOffset;
			else
				_xD = _defaultXOffset;
			break;
			
		case PlayerState.CharacterMode.Vertical:
			_xD = _idleXOffset;
			break;
			
		case PlayerState.CharacterMode.Fly:
		case PlayerState.CharacterMode.Swim:
			_xD = _flyingXOffset;
			break;
			
		case PlayerState.CharacterMode.Dead:
			_xD = _idleXOffset;
			break;

		case PlayerState.CharacterMode.PullUp:
			_xD = _idleXOffset;
			break;

		case PlayerState.CharacterMode.EndOfLevel:
			_xD = _idleXOffset;
			break;

		case PlayerState.CharacterMode.Starting:
			_xD = _startingXOffset;
			break;

		default:
			_xD = _defaultXOffset;
			break;
		}
		return _xD;
	}
	
	float YDistance()
	{
		float _yD;

		switch (_playerState.mode)
		{
		case PlayerState.CharacterMode.Horizontal:
			if (runUpward)
				_yD = _wallJumpYOffset;
			else if (runDownward)
				_yD = -_wallJumpYOffset;
			else if (_playerState.state == PlayerState.CharacterState.Swinging)
				_yD = _swingingYOffset;
			else
				_yD = _defaultYOffset;
			break;

		case PlayerState.CharacterMode.Vertical:
			// Climbing up puts the camera 10 below the player while XRotation pitches it 40
			// degrees upward; climbing down sits 2 above with a 20-degree downward pitch.
			if (_climbingUp)
				_yD = -_climbUpYOffset;
			else
				_yD = _climbDownYOffset;
			break;

		case PlayerState.CharacterMode.Fly:
		case PlayerState.CharacterMode.Swim:
			_yD = _flyingYOffset;
			break;

		case PlayerState.CharacterMode.EndOfLevel:
			_yD = _endOfLevelYOffset;
			break;

		case PlayerState.CharacterMode.ZJumping:
			// ZJumping lowers the camera by 2 instead of raising it.
			_yD = -_defaultYOffset;
			break;
			
		case PlayerState.CharacterMode.Starting:
			_yD = _startingYOffset;
			break;
			
			default:
			_yD = _defaultYOffset;
			break;
		}
		return _yD;
	}
	
	float ZDistance()
	{
		float _zD;

		switch (_playerState.mode)
		{
		// Only Dead changes depth here, moving in to 15; the closer end-of-level depth comes from
		// FinalZoom's override.
		case PlayerState.CharacterMode.Dead:
			_zD = _deathZOffset;
			break;

		case PlayerState.CharacterMode.EndOfLevel:
			_zD = _defaultZOffset;
			break;
			
		default:
			_zD = _defaultZOffset;
			break;
		}
		return _zD;
	}

	float XRotation()
	{
		float _xR;
		
		switch (_playerState.mode)
		{
		case PlayerState.CharacterMode.Horizontal:
			// Wall runs tilt 5 degrees up while rising and down while falling; other states use
			// the default pitch, 0 as declared.
			if (runUpward)
				_xR = -_cameraWallJumpXRot;
			else if (runDownward)
				_xR = _cameraWallJumpXRot;
			else
				_xR = _cameraDefaultXRot;
			break;
			
		case PlayerState.CharacterMode.Vertical:
			if (_climbingUp)
				_xR = -_cameraClimbingUpXRot;
			else
				_xR = _cameraClimbingDownXRot;
			break;
			
		case PlayerState.CharacterMode.Dead:
			_xR = -_cameraDeadXRot;
			break;
			
		default:
			_xR = _cameraDefaultXRot;
			break;
		}
		return _xR;
	}

	float YRotation()
	{
		float _yR;

		switch (_playerState.mode)
		{
		case PlayerState.CharacterMode.Horizontal:
			// Stopping and wall runs look straight ahead because the idle yaw is 0; swinging uses
			// 10 and other states 20.
			if (_playerState.state == PlayerState.CharacterState.Stopping || runUpward || runDownward)
				_yR = _cameraIdleYRot;
			else if (_playerState.state == PlayerState.CharacterState.Swinging)
				_yR = _cameraSwingingYRot;
			else
				_yR = _cameraDefaultYRot;
			break;

		case PlayerState.CharacterMode.Starting:
		case PlayerState.CharacterMode.Vertical:
		case PlayerState.CharacterMode.Dead:
		case PlayerState.CharacterMode.EndOfLevel:
			_yR = _cameraIdleYRot;
			break;

		case PlayerState.CharacterMode.Fly:
		case PlayerState.CharacterMode.Swim:
			_yR = _cameraDefaultYRot;
			break;

		default:
			_yR = _cameraDefaultYRot;
			break;
		}
		return _yR;
	}

	void DrawRay()
	{
		// In debug builds, this draws a scene-view line from the rig along world forward, with the
		// current z offset as its length.
		if (Debug.isDebugBuild)
			Debug.DrawRay(_transform.position, Vector3.forward * _zOffsetTemp);
	}

	float CameraYPos()
	{
		float _yPos = 0f;
		// Both rays must hit within 50 units on that layer; if either misses, the height follows
		// the player.
		if (Physics.Raycast(_target.position, Vector3.up, out _hitInfoUpper, 50f, _groundFlySwimLayerMask) &&
		    Physics.Raycast(_target.position, Vector3.down, out _hitInfoLower, 50f, _groundFlySwimLayerMask))
		{
			// By default the camera sits midway between ceiling and floor.
			_flySwimCenterPoint = (_hitInfoUpper.point.y + _hitInfoLower.point.y) / 2;

			_yPos = _flySwimCenterPoint;
			
			// In gaps taller than 36 units, the height follows the player but stays 13 from each
			// surface. For example, with the floor at 0 and the ceiling at 50, a player at 5 gives
			// 13, at 25 gives 25, and at 45 gives 37.
			if (_hitInfoUpper.point.y - _hitInfoLower.point.y > _maxGroundRange * 2)
			{
				if (_hitInfoUpper.point.y - _target.position.y > _limitToGround)
				{
					_yPos = _target.position.y;
				}
				else
				{
					_yPos = _hitInfoUpper.point.y - _limitToGround;
				}
				
				if (_target.position.y - _hitInfoLower.point.y > _limitToGround)
				{
					_yPos = Mathf.Min(_yPos, _target.position.y);	// keeps the ceiling limit set above
				}
				else
				{
					_yPos = _hitInfoLower.point.y + _limitToGround;
				}
			}

		}
		else
		{
			_yPos = _target.position.y;
		}
		return _yPos;
	}
}
