/*
 * Reads player input each frame and turns it into matching calls on the motor, state and animation
 * components. The action is chosen from the character mode, the ground checks and permission flags
 * on the state and the game manager. The input handlers run first and the motor and state are
 * updated after them, so actions pressed this frame apply before movement and state changes. The
 * first qualifying jump press after the screen wipe also tells the game manager the level has
 * started. Several actions add to counters on the game manager.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

	//VARS
	private PlayerMotor _playerMotor;
	private PlayerState _playerState;
	private PlayerAnimation _playerAnimation;
	private DetectCollider _detectCollider;
	private PlayerSmoothMeshRotate _smoothMeshRotate;
	
	private bool _hasLevelStarted;
	
	// MonoBehaviour Methods
	private void Awake() 
	{
		_playerMotor = GetComponent<PlayerMotor>();
		_playerState = GetComponent<PlayerState>();
		_playerAnimation = GetComponent<PlayerAnimation>();
		_detectCollider = GetComponent<DetectCollider>();
		_smoothMeshRotate = GetComponent<PlayerSmoothMeshRotate>();
	}
	
	// Update is called once per frame
	private void Update() 
	{	
		this.ExecuteJumpButtonDown();
		
		this.ExecuteJumpButtonHold();
		
		this.ExecuteStopButtonHold();
		
		this.ExecuteStopButtonRelease();
		
		this.ExecuteRollButtonDown();
		
		this.ExecuteReverse();
		
		_playerMotor.UpdateMotor();
		_playerState.UpdateState();
		
		// _hasLevelStarted is set only in LevelStart and never cleared, so this check stops after
		// the first qualifying press.
		if (!_hasLevelStarted)
		{
			this.LevelStart();
		}
	}
	
	private void LevelStart() 
	{
		if (PlayerInput.JumpButtonDown() && !UnitySingleton<GameManager>.Instance.levelHasStarted 
			&& !UnitySingleton<GameManager>.Instance.gameHasPaused  && UnitySingleton<GameManager>.Instance._wipeFinished)
		{
			_hasLevelStarted = true;
			UnitySingleton<GameManager>.Instance.LevelStarted();
		}
	}
	
	private void ExecuteJumpButtonDown() 
	{
		// A jump pressed while stop is held is ignored here and only counts toward stopping or
		// gliding.
		if (PlayerInput.JumpButtonDown() && !PlayerInput.StopButtonHold())
		{
			if (_playerState.mode == PlayerState.CharacterMode.Horizontal)
			{
				// A grounded jump is allowed on the controller's ground flag or the collider's
				// ground check, or on the looser jump-ground check when CanJumpCheck is false and
				// no wall jump is available.
				if (_playerMotor.controller.isGrounded
					|| _detectCollider.IsGrounded()
					|| (_detectCollider.IsGroundedForJump() 
						&& !_detectCollider.CanJumpCheck()
						&& !_playerState.canWallJump))
				{
					
					// Motor first, then state, then animation; each action below follows the same
					// order.
					if (_playerState.canJump)
					{
						_playerMotor.Jump();
						
						_playerState.Jump();
						
						_playerAnimation.Jump();
					}
				}
				else if (!_playerMotor.controller.isGrounded && !_detectCollider.IsGrounded())
				{
					// In the air the order of preference is double jump (if the game manager and
					// the state both allow it), then wall jump, then jumping off a swinging rope.
					if (UnitySingleton<GameManager>.Instance.canDoubleJumpAction && _playerState.canDoubleJump && !_playerState.canWallJump 
						&& !_detectCollider.IsGroundedForJump() && !_detectCollider.CanJumpCheck())
					{	
						_playerMotor.DoubleJump();
						
						_playerState.DoubleJump();
						
						_playerAnimation.DoubleJump();
						
						UnitySingleton<GameManager>.Instance.doubeJumpCount++;
					}
					else if (_playerState.canWallJump)
					{
						_playerMotor.WallJump();
						
						_playerState.WallJump();
						
						_playerAnimation.WallJump();
						
						// The mesh is also rotated smoothly, as on a reverse input.
						_smoothMeshRotate.SmoothRotate();
					}
					else if (_playerState.state == PlayerState.CharacterState.Swinging)
					{
						_playerMotor.JumpFromSwingingRope();
						
						_playerState.JumpFromSwingingRope();
						
						_playerAnimation.JumpFromSwingingRope();
					}
				}
			}
			else if (_playerState.mode == PlayerState.CharacterMode.Vertical)
			{
				// Handles are checked before ground, and left before right; without climbing or
				// the permission flag, the press does nothing.
				if (_playerState.isClimbingUp || _playerState.isClimbingDown)
				{
					if (_playerState.canJumpWhileClimbing)
					{
						if (_detectCollider.CheckLeftHandle())
						{
							if (_playerState.isClimbingUp)
							{
								_playerMotor.JumpLeftUp();
								_playerState.JumpLeft();
								_playerAnimation.JumpLeft();
							}
							else if (_playerState.isClimbingDown)
							{
								_playerMotor.JumpLeftDown();
								_playerState.JumpLeft();
								_playerAnimation.JumpLeft();
							}	
						}
						else if (_detectCollider.CheckRightHandle())
						{
							if (_playerState.isClimbingUp)
							{
								_playerMotor.JumpRightUp();
								_playerState.JumpRight();
								_playerAnimation.JumpRight();
							}
							else if (_playerState.isClimbingDown)
							{
								_playerMotor.JumpRightDown();
								_playerState.JumpRight();
								_playerAnimation.JumpRight();
							}
						}
							
							else if (_detectCollider.CheckRightGround())
						{	
							// Leaping from the wall to ground switches to horizontal mode, and the
							// double-jump clip is reused for the leap.
							_playerState.HorizontalMode();
							
							if (_playerState.isClimbingUp)
							{
								_playerMotor.JumpRightUpToGround();
							}
							else if (_playerState.isClimbingDown)
							{
								_playerMotor.JumpRightDownToGround();
							}
					
							_playerState.JumpRight();
							_playerAnimation.DoubleJump();
						}
						else if (_detectCollider.CheckfLeftGround())
						{	
							_playerState.HorizontalMode();
							
							if (_playerState.isClimbingUp)
							{
								_playerMotor.JumpLeftUpToGround();
							}
							else if (_playerState.isClimbingDown)
							{
								_playerMotor.JumpLeftDownToGround();
							}
							
							_playerState.JumpLeft();
							_playerAnimation.DoubleJump();
						}
					}
				}
			}
		}
	}
	
	private void ExecuteJumpButtonHold()
	{
		// Runs every frame, press or not. In fly or swim mode, holding jump lifts through the
		// motor, and releasing only changes the state so that it descends.
		if (_playerState.mode == PlayerState.CharacterMode.Fly)
		{
			if (_playerState.isFlying)
			{
				if (PlayerInput.JumpButtonHold())
				{
					_playerMotor.LiftUp();
					_playerState.LiftUp();
				}
				else
				{
					_playerState.LiftDown();
				}
			}
		}
		else if (_playerState.mode == PlayerState.CharacterMode.Swim)
		{
			if (_playerState.isSwimming)
			{
				if (PlayerInput.JumpButtonHold())
				{
					_playerMotor.LiftUp();
					_playerState.SwimUp();
				}
				else
				{
					_playerState.SwimDown();
				}
			}
		}
	}
	
	private void ExecuteStopButtonHold() 
	{
		if (PlayerInput.StopButtonHold())
		{
			if (_playerState.mode == PlayerState.CharacterMode.Horizontal)
			{
				// Holding stop in the air glides, except while swinging, and adds each frame's
				// deltaTime to the glide total. On the ground isStopping guards the halt, so the
				// halt and its count happen only on the first frame.
				if (UnitySingleton<GameManager>.Instance.canGlideAction && !_playerMotor.controller.isGrounded && !_playerState.isSwinging)
				{
					_playerState.Glide();
					_playerAnimation.Glide();
					
					UnitySingleton<GameManager>.Instance.glideTime += Time.deltaTime;
				}
				else if (UnitySingleton<GameManager>.Instance.canHaltAction && _playerMotor.controller.isGrounded && _playerState.canStop 
					&& _playerState.state != PlayerState.CharacterState.Rolling && !_playerState.isStopping)
				{
					_playerMotor.Stop();
					_playerState.Stop();
					_playerAnimation.Stop();
					
					UnitySingleton<GameManager>.Instance.stopCount += 1;
				}
			}
			else if (_playerState.mode == PlayerState.CharacterMode.Vertical)
			{
				if (_playerState.isClimbingUp || _playerState.isClimbingDown)
				{
					// The isStoppingWhileClimbing guard makes the climbing halt and its count
					// happen once per hold.
					if (!_playerState.isStoppingWhileClimbing)
					{
						_playerState.StopWhileClimbing();
						_playerAnimation.StopWhileClimbing();
						
						UnitySingleton<GameManager>.Instance.stopCount += 1;
					}	
				}
			}
		}
	}
	
	private void ExecuteStopButtonRelease() 
	{
		if (PlayerInput.StopButtonRelease())
		{
			if (_playerState.mode == PlayerState.CharacterMode.Horizontal)
			{
				// Releasing stop in the air returns the state to falling, which ends a glide; on
				// the ground after a halt the player runs again.
				if (!_playerMotor.controller.isGrounded)
				{
					_playerState.Falling();
				}
				else if (_playerMotor.controller.isGrounded && _playerState.isStopping)
				{
					_playerMotor.Run();
					_playerState.Stop();
					_playerAnimation.Run();
				}
			}
			else if (_playerState.mode == PlayerState.CharacterMode.Vertical)
			{
				if (_playerState.isClimbingUp || _playerState.isClimbingDown)
				{
					if (_playerState.isStoppingWhileClimbing)
					{
						_playerState.KeepOnClimbing();
						_playerAnimation.KeepOnClimbing();
					}	
				}
			}	
		}
	}
	
	private void ExecuteRollButtonDown()
	{
		if (PlayerInput.RollButtonDown() && (_playerState.mode == PlayerState.CharacterMode.Horizontal) 
			&& !_playerState.isStopping && UnitySingleton<GameManager>.Instance.canRollAction)
		{
			// A grounded roll returns early so that it is not also counted as a roll to ground.
			if (_playerMotor.controller.isGrounded || _detectCollider.IsGrounded())
			{
				if (!_playerState.hittingTheWall && !_playerState.isSliding && !_playerState.isSwinging && _playerState.canRoll)
				{
					_playerMotor.Roll();
					_playerState.Roll();
					_playerAnimation.Roll();
					
					UnitySingleton<GameManager>.Instance.rollCount++;
					
					return;
				}
			}
			
			// Roll To Ground
			if (!_playerMotor.controller.isGrounded || !_detectCollider.IsGrounded())
			{	
				// Reached when no grounded roll happened. Either failing ground check qualifies,
				// but the state's forceToRoll flag is required and no wall may be near.
				if (!_playerState.isSwinging && !_playerState.canWallJump 
					&& _playerState.forceToRoll && !_detectCollider.WallJumpCheckNear())
				{
						_playerMotor.RollToGround();
						_playerState.RollToGround();
						_playerAnimation.Roll();
					
					UnitySingleton<GameManager>.Instance.rollCount++;
				}
			}	
		}
	}
	
	private void ExecuteReverse() 
	{
		// Reverse works only in horizontal mode, and pairs the motor's direction flip with a
		// smooth turn of the mesh.
		if (PlayerInput.Reverse() && _playerState.mode == PlayerState.CharacterMode.Horizontal)
		{
			_playerMotor.ReverseDirection();
			
			_smoothMeshRotate.SmoothRotate();
		}
	}
}
