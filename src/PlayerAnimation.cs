/*
 * Drives the character's legacy Animation component. Each frame it picks a clip from the player
 * state's mode and state. Public methods called by the controller, plus handlers for death, reset,
 * end-of-level, swing, fly and swim events, start one-shot clips and their sounds. Death events
 * set a flag that stops the per-frame selection until a reset clears it. Most switches use
 * CrossFade with a short blend, so calling it again on later frames keeps blending toward the same
 * clip instead of restarting it.
 */
using UnityEngine;
using System.Collections;

public class PlayerAnimation : MonoBehaviour {
	
	//VARS
	private Animation _playerAnimation;
	private PlayerState _playerState;
	private PlayerMotor _playerMotor;
	private DetectCollider _detectCollider;
	private PlayerSFX _playerSFX;
	
	/// <summary>
	/// Set by a reset and cleared only when the running state is reached; while it is set, death
	/// events skip their death or fall clip.
	/// </summary>
	private bool _resetGame;
	private bool _isGroundedForAnimation;
	private bool _playerIsDeath;
	/// <summary>
	/// Counts calls to Jump so that successive jumps alternate between the two jump clips.
	/// </summary>
	private int _jumpOrder;
	
	private void Awake() 
	{
		_playerAnimation = gameObject.GetComponentInChildren<Animation>();
		_playerState = gameObject.GetComponent<PlayerState>();
		_playerMotor = gameObject.GetComponent<PlayerMotor>();
		_detectCollider = gameObject.GetComponent<DetectCollider>();
		_playerSFX = gameObject.GetComponentInChildren<PlayerSFX>();
		
		//speed set
		_playerAnimation["DoubleJump"].speed = 0.9f;
		_playerAnimation["VerticalClimbUp"].speed = 1.5f;
		_playerAnimation["FinalJump"].speed = 1.1f;
	}
	
	// register event
	private void OnEnable() 
	{
		DeathTrigger.OnNormalDeath += this.DieNormal;
		DeathTrigger.OnDieByFire += this.DieByFire;
		DeathTrigger.OnFallDown += this.FallDown;
		DeathTrigger.OnFallInLava += this.FallInLava;
		
		GameManager.OnResetCharacter += this.Reset;
		
		EndOfLevelTrigger.OnEndOfLevel += this.EndOfLevel;
		
		PlayerMotor.OnSwinging += this.Swing;
		
		FlyModeTrigger.OnFlyMode += this.Fly;
		
		SwimModeTrigger.OnSwimMode += this.Swim;
		
		PlayerMotor.OnPullUpEnter += this.PullUp;
	}
	
	private void OnDisable() 
	{
		DeathTrigger.OnNormalDeath -= this.DieNormal;
		DeathTrigger.OnDieByFire -= this.DieByFire;
		DeathTrigger.OnFallDown -= this.FallDown;
		DeathTrigger.OnFallInLava -= this.FallInLava;
		
		GameManager.OnResetCharacter -= this.Reset;
		
		EndOfLevelTrigger.OnEndOfLevel -= this.EndOfLevel;
		
		PlayerMotor.OnSwinging -= this.Swing;
		
		FlyModeTrigger.OnFlyMode -= this.Fly;
		
		SwimModeTrigger.OnSwimMode -= this.Swim;
		
		PlayerMotor.OnPullUpEnter -= this.PullUp;
	}
	
	private void Start() 
	{
		_playerAnimation.Play("Run_Cust");		
	}
	
	// Update is called once per frame
	private void Update() 
	{	
		// While a death flag is set no clip is chosen here, so the death or fall clip plays on
		// until Reset.
		if (!_playerIsDeath)
		{
			// mode switch
			switch (_playerState.mode)
			{
				case PlayerState.CharacterMode.Horizontal:
					this.ProcessHorizontalAnimationState();
					break;
					
				case PlayerState.CharacterMode.Vertical:
					this.ProcessVerticalAnimationState();
					break;
					
				case PlayerState.CharacterMode.Fly:
					this.ProcessFlyModeAnimationState();
					break;
					
				case PlayerState.CharacterMode.Swim:
					this.ProcessSwimModeAnimationState();
					break;
					
				case PlayerState.CharacterMode.Dead:
					break;
					
				case PlayerState.CharacterMode.EndOfLevel:
					this.ProcessEndOfLevelAnimationState();
					break;
					
				case PlayerState.CharacterMode.PullUp:
					this.ProcessPullUpAnimationState();
					break;
					
				case PlayerState.CharacterMode.ZJumping:
					this.ProcessZJumpingAnimationState();
					break;
					
				case PlayerState.CharacterMode.Starting:
					this.ProcessStartingAnimationState();
					break;
			}
		}
	}
	
	private void ProcessEndOfLevelAnimationState() 
	{
		// The Idle check runs after the airborne check, so being grounded or nearly stopped ends
		// the frame on Idle.
		switch (_playerState.state)
		{
			case PlayerState.CharacterState.EndOfLevel:
				
				// JUMP
				if (!_playerMotor.controller.isGrounded)
				{
					if (_playerMotor.controller.velocity.y < 0)
					{
						_playerAnimation.CrossFade("Jump_1",0.2f);
					}
				}
				
				// IDLE
				if (_playerMotor.speed < 0.1f || _playerMotor.controller.isGrounded)
				{
					_playerAnimation.CrossFade("Idle", 0.2f);
				}
				
				break;
		}
	}
	
	private void ProcessFlyModeAnimationState()
	{	
		if (_playerState.state == PlayerState.CharacterState.LiftUp)
		{
			_playerAnimation.CrossFade("FlyUp", 0.3f);
		}
		else if (_playerState.state == PlayerState.CharacterState.LiftDown)
		{
			_playerAnimation.CrossFade("Fly", 0.3f);
		}
	}
	
	private void ProcessHorizontalAnimationState() 
	{
		switch (_playerState.state)
		{
			case PlayerState.CharacterState.Running:
				
				_playerAnimation.CrossFade("Run_Cust", 0.1f);
				
				_resetGame = false;
				
				break;
				
			case PlayerState.CharacterState.Falling:
				
				// The fall clip and its sound start only when Fall is not already playing, so the
				// sound is not repeated every frame.
				if (!_playerAnimation.IsPlaying("Fall") && !_isGroundedForAnimation)
				{
					_playerAnimation.CrossFade("Fall", 0.3f);
					_playerSFX.Fall();
				}
				
				break;
				
			case PlayerState.CharacterState.OnTheWall:
				
				if (!_playerAnimation.IsPlaying("WallJumpGrab"))
				{
					// PlayNow starts a queued copy of the clip at once, cutting into whatever is
					// playing.
					_playerAnimation.CrossFadeQueued("WallJumpGrab",0.15f, QueueMode.PlayNow);
				}
				
				break;
				
			case PlayerState.CharacterState.Stopping:
				
				if (_playerMotor.speed < 0.1f)
				{
					_playerAnimation.CrossFade("Idle",0.2f);
				}
				
				break;
				
			case PlayerState.CharacterState.SlidingOnTheWall:
				
				// A rotDirection of 1 selects the right slide; any other value selects the left
				// one.
				if (_playerMotor.rotDirection == 1)
				{
					_playerAnimation.CrossFade("WallJumpSlideRight",0.5f);
				}
				else
				{
					_playerAnimation.CrossFade("WallJumpSlideLeft",0.5f);
				}
				
				// Requested on every frame spent in this state.
				_playerSFX.WallSlide();
				
				break;
				
			case PlayerState.CharacterState.PadJumping:
				
				if (!_playerAnimation.IsPlaying("JumpMushroom"))
				{
					_playerAnimation.CrossFade("JumpMushroom",0.2f);
				}
				
				break;
				
			case PlayerState.CharacterState.Swinging:
				
				if (!_playerAnimation.IsPlaying("RopeSwing"))
				{
					_playerAnimation.CrossFade("RopeSwing",0.2f);
				}
				
				break;
				
			case PlayerState.CharacterState.Sliding:
				
				_playerAnimation.CrossFade("Slide",0.2f);
				
				break;
			
			case PlayerState.CharacterState.FinalJump:
				
				_playerAnimation.CrossFade("FinalJump",0.3f);
				
				break;
		}
		
		// wallJumpGrab
		if (_detectCollider.WallJumpCheckNear() && !_playerMotor.controller.isGrounded && !_playerAnimation.IsPlaying("WallJumpGrab"))
		{
			// Runs after the state switch, so near a wall in the air this grab clip overrides
			// whatever the switch chose this frame.
			_playerAnimation.CrossFade("WallJumpGrab", 0.15f);
		}
		
		// landing
		if (_isGroundedForAnimation && _playerState.state != PlayerState.CharacterState.Stopping &&
			_playerState.state != PlayerState.CharacterState.Jumping && _playerState.state != PlayerState.CharacterState.Rolling && 
			_playerState.state != PlayerState.CharacterState.Gliding && !_playerAnimation.IsPlaying("Run_Cust"))
		{
			if (_playerMotor.controller.velocity.y < 0)
			{
				_playerAnimation.CrossFade("Run_Cust", 0.2f);
			}
		}	
	}	
	
	private void ProcessPullUpAnimationState()
	{
		// Set on every frame before the clip is chosen, so EdgeClimb always runs at 0.8 speed in
		// this mode.
		_playerAnimation["EdgeClimb"].speed = 0.8f;
		
		// Holds PullUp until the collider check allows the pull-up, then blends quickly into
		// EdgeClimb.
		if (!_detectCollider.DoPullingUp())
		{
			_playerAnimation.CrossFade("PullUp", 0.2f);
		}
		else
		{
			_playerAnimation.CrossFade("EdgeClimb", 0.05f);
		}
	}
	
	private void ProcessStartingAnimationState()
	{
		// Uses Play rather than CrossFade, and only when Idle is not already playing, so Idle is
		// not restarted every frame.
		if (!_playerAnimation.IsPlaying("Idle"))
		{
			_playerAnimation.Play("Idle");
		}
	}
	
	private void ProcessSwimModeAnimationState()
	{	
		if (_playerState.state == PlayerState.CharacterState.SwimUp)
		{
			_playerAnimation.CrossFade("SwimUp", 0.3f);
		}
		else if (_playerState.state == PlayerState.CharacterState.SwimDown)
		{
			_playerAnimation.CrossFade("Swim", 0.3f);
		}
	}
	
	private void ProcessVerticalAnimationState() 
	{
		switch (_playerState.state)
		{
			// Climbing up and climbing down share the same clip, and both request the climb sound
			// on every frame.
			case PlayerState.CharacterState.ClimbingUp:
				_playerAnimation.CrossFade("VerticalClimbUp", 0.2f);
				_playerSFX.CLimbUpDown();
				break;
				
			case PlayerState.CharacterState.ClimbingDown:
				_playerAnimation.CrossFade("VerticalClimbUp", 0.2f);
				_playerSFX.CLimbUpDown();
				break;
		}
	}
	
	private void ProcessZJumpingAnimationState()
	{
		switch (_playerState.state)
		{
			case PlayerState.CharacterState.ZJumping:
				_playerAnimation.CrossFade("JumpZ", 0.2f);
				_playerSFX.JumpSFX();
				break;
				
			case PlayerState.CharacterState.ZFalling:
				_playerAnimation.CrossFade("Fall", 0.2f);
				break;
		}
	}
	
	private void EndOfLevel()
	{
		if (_playerMotor.controller.isGrounded)
		{		
			// The halt clip plays only if the player is grounded when the event arrives; otherwise
			// the per-frame end-of-level handling chooses the clip.
			_playerAnimation.CrossFadeQueued("Halt", 0.2f, QueueMode.PlayNow);
		}
	}
		
	private void Fly(bool canFly)
	{
		if (canFly)
		{
			// AnimationTransition queues Fly behind the current clips, then forces a crossfade to
			// it 0.05 seconds later.
			StartCoroutine(AnimationTransition(_playerAnimation["Fly"], 0.05f, 0.1f));
		}
	}
	
	/// <summary>
	/// Used when a jump arrives during a roll: the roll plays on for the given seconds before the
	/// jump clip blends in.
	/// </summary>
	private IEnumerator CrossFadeToJump(float duration)
	{
		yield return new WaitForSeconds(duration);
		
		_playerAnimation.CrossFade("Jump_1", 0.2f);
	}
	
	public void Jump()
	{
		_playerSFX.JumpSFX();
		
		if (!_playerAnimation.IsPlaying("Roll"))
		{
			// Even counts such as 0, 2 and 4 pick Jump_1 and odd counts pick Jump_2.
			if (_jumpOrder == 0 || _jumpOrder % 2 == 0)
			{
				_playerAnimation.CrossFade("Jump_1",0.2f);
			}
			else
			{
				_playerAnimation.CrossFade("Jump_2",0.2f);
			}
		}
		else if (_playerAnimation.IsPlaying("Roll"))
		{
			StartCoroutine(CrossFadeToJump(0.2f));
		}
			
		// Incremented on every call, including the roll path, and never reset in this class.
		_jumpOrder++;
	}
	
	public void JumpFromSwingingRope()
	{
		_playerAnimation.CrossFade("Jump_1", 0.2f);
	}
	
	public void DoubleJump()
	{
		_playerSFX.DoubleJumpSFX();
		_playerAnimation.CrossFade("DoubleJump", 0.1f);	
	}
	
	public void Roll()
	{
		_playerSFX.RollSFX();
		// PlayNow restarts Roll at once, even if a roll is already playing.
		_playerAnimation.CrossFadeQueued("Roll", 0.2f, QueueMode.PlayNow);
	}
	
	public void WallJump()
	{
		_playerSFX.WallJumpSFX();
		
		// A rotDirection of -1 selects the left wall jump; any other value selects the right one.
		if (_playerMotor.rotDirection == -1)
		{
			_playerAnimation.CrossFadeQueued("WallJumpLeft", 0.1f, QueueMode.PlayNow);
		}
		else
		{
			_playerAnimation.CrossFadeQueued("WallJumpRight", 0.1f, QueueMode.PlayNow);
		}	
	}
	
	public void Stop()
	{
		_playerAnimation.CrossFadeQueued("Halt", 0.2f, QueueMode.PlayNow);
		
		// The ice sliding sound joins the halt only when the collider check reports ice underfoot.
		if (_detectCollider.CheckForIceGround())
		{
			_playerSFX.SlidingOnIceSFX();
		}
	}
	
	private void Swing(Vector3 ropeCenter)
	{
		if (!_playerAnimation.IsPlaying("RopeSwing"))
		{
			_playerAnimation.CrossFade("RopeSwing", 0.2f);
		}
	}
	
	public void Run()
	{
		_playerAnimation.CrossFade("Run_Cust", 0.1f);
	}
	
	public void Glide()
	{
		// Right after a double jump the hold clip is queued behind it; otherwise it blends in
		// directly, but only while gliding and only if it is not already playing.
		if (_playerAnimation.IsPlaying("DoubleJump"))
		{
			StartCoroutine(AnimationTransition(_playerAnimation["DaisyHold"], 0.1f, 0.5f));
		}
		else if (!_playerAnimation.IsPlaying("DaisyHold") && _playerState.state == PlayerState.CharacterState.Gliding)
		{
			_playerAnimation.CrossFade("DaisyHold", 0.1f);
		}
	}		
	
	/// <summary>
	/// Queues the clip to start once the others finish (CompleteOthers), then after waitTime forces
	/// a 0.4-second crossfade to it. The switch therefore happens within waitTime even if the other
	/// clips are still running.
	/// </summary>
	private IEnumerator AnimationTransition(AnimationState currentClip, float waitTime, float transitionDuration)
	{
		_playerAnimation.CrossFadeQueued(currentClip.name, transitionDuration, QueueMode.CompleteOthers);
		
		yield return new WaitForSeconds(waitTime);
		
		_playerAnimation.CrossFade(currentClip.name, 0.4f);
	}
	
	private void PullUp(bool enable)
	{
	}
	
	private void Swim(bool canSwim)
	{
		if (canSwim)
		{
			StartCoroutine(AnimationTransition(_playerAnimation["Swim"], 0.05f, 0.1f));
		}
	}
	
	public void JumpLeft()
	{
		_playerAnimation.CrossFade("VerticalJumpLeft", 0.2f);
		_playerSFX.JumpWhileClimbUpDown();
	}
	
	public void JumpRight()
	{
		_playerAnimation.CrossFade("VerticalJumpRight", 0.2f);
		_playerSFX.JumpWhileClimbUpDown();
	}
	
	public void StopWhileClimbing()
	{
		// Halts toward the left when a left handle is detected, and toward the right otherwise.
		if (_detectCollider.CheckLeftHandle())
		{
			_playerAnimation.CrossFade("VerticalHaltLeft",0.3f);
		}
		else
		{
			_playerAnimation.CrossFade("VerticalHaltRight", 0.3f);
		}
		
		_playerSFX.StopWhileClimbing();
	}
	
	public void KeepOnClimbing()
	{
	}
	
	private void DieNormal()
	{
		// The flag is set before the _resetGame check, so per-frame selection stops even when the
		// clip itself is skipped.
		_playerIsDeath = true;
		
		if (!_resetGame)
		{
			_playerAnimation.CrossFade("Death", 0.2f);
		}
	}
	
	private void DieByFire()
	{
		_playerIsDeath = true;
		
		if (!_resetGame)
		{
			_playerAnimation.CrossFade("Death", 0.2f);
		}
	}
	
	private void FallDown()
	{
		_playerIsDeath = true;
		
		if (!_resetGame)
		{
			// Both fall deaths, down and into lava, use the Fall clip rather than Death.
			_playerAnimation.CrossFade("Fall", 0.2f);
		}	
	}
	
	private void FallInLava()
	{
		_playerIsDeath = true;
		
		if (!_resetGame)
		{
			_playerAnimation.CrossFade("Fall", 0.2f);
		}	
	}
	
	private void Reset()
	{
		_resetGame = true;
		
		_playerIsDeath = false;
		
		// Play switches to Fall at once, with no blend. _resetGame stays set until the Running
		// state is next handled.
		_playerAnimation.Play("Fall");
	}
}
