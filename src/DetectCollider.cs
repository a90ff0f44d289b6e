/*
 * Answers the player's ground, wall and trigger queries with raycasts and sphere checks, all
 * passed through helpers that turn one layer index into a one-bit mask. Grounding checks cast down
 * from the transform position minus half the controller height. Wall-jump checks near the player
 * are gated by a flag that a once-per-second sphere check refreshes, and that check is scheduled
 * only when JumpingWall-tagged objects exist at Start. Tag-matched hits are stored in _rayCastHit,
 * which GroundAngle reads right after its own cast.
 */
using UnityEngine;

// Handling most of the collision.
public class DetectCollider : MonoBehaviour
{
	private CharacterController _controller;
	private PlayerState _playerState;
	private PlayerMotor _playerMotor;
	/// <summary>
	/// Holds the latest CastRay hit whose collider had the requested tag; hits with another tag do
	/// not overwrite it.
	/// </summary>
	private RaycastHit _rayCastHit;
	private Vector3 _characterHalfSize;
	private Transform _frontHeel;
	private Transform _backHeel;
	private float _heelYPos;
	private Transform _transform;
	/// <summary>
	/// Set by CheckCanWallJump when a JumpingWall-layer collider lies within 20 units; HitTheWall
	/// and WallJumpCheckNear return false while it is false.
	/// </summary>
	private bool _enableCanWallJump;

	private int _defaultLayer;
	private int _jumpingWallLayer;

	public static event System.Action<bool> OnEnableMovingPlatform;
	public static event System.Action<bool> OnEnableInvisibleCollider;

	private void Awake()
	{
		_controller = gameObject.GetComponent<CharacterController>();
		_playerState = gameObject.GetComponent<PlayerState>();
		_playerMotor = gameObject.GetComponent<PlayerMotor>();
		_transform = transform;

		// Subtracted from the position to give the origin of the grounding rays; a height of 2
		// gives (0, 1, 0).
		_characterHalfSize = new Vector3(0.0f, _controller.height / 2.0f, 0.0f);

		_frontHeel = gameObject.transform.FindChild("frontHeel");
		_backHeel = gameObject.transform.FindChild("backHeel");
		// Read from the back heel only; IsGroundedForJump adds it to the ray length for both
		// heels.
		_heelYPos = _backHeel.localPosition.y;

		// Layer
		_defaultLayer = LayerMask.NameToLayer("Default");
		_jumpingWallLayer = LayerMask.NameToLayer("JumpingWall");
	}

	private void Start()
	{	
		// Only do distance checking for CanWallJump if there are JumpingWall in the level
		if(GameObject.FindGameObjectsWithTag("JumpingWall").Length > 0)
		{
			float _checkIntervalTime = 1.0f;
			// The first check runs 0.1 s after Start and then once a second; with no JumpingWall
			// objects the flag never becomes true.
			InvokeRepeating("CheckCanWallJump", 0.1f, _checkIntervalTime);
		}
	}

	private bool CastRay(Vector3 rayCenter, Vector3 direction, float rayLength, 
		string tag = "Untagged", int layer = 0)
	{
		bool rayHitted = false;
		// One layer index becomes a one-bit mask, so each cast tests a single layer; layer 0 gives
		// mask 1.
		int layerMask = 1 << layer;
		RaycastHit hit;

		if(Physics.Raycast(rayCenter, direction, out hit, rayLength, layerMask))
		{
			// Raycast reports only the nearest collider on the layer, so if that one has a
			// different tag the result is false even when a matching collider lies behind it.
			if(hit.collider.CompareTag(tag))
			{
				rayHitted = true;
				_rayCastHit = hit;
			}

			Debug.DrawRay(rayCenter, direction * rayLength, Color.green);
		}

		return rayHitted;
	}

	private bool CastRayBasic(Vector3 rayCenter, Vector3 direction, float rayLength, int layer = 0)
	{
		bool rayHitted = false;
		int layerMask = 1 << layer;
		
		if(Physics.Raycast(rayCenter, direction, rayLength, layerMask))
		{
			Debug.DrawRay(rayCenter, direction * rayLength);
			rayHitted = true;
		}

		return rayHitted;
	}

	private bool CheckSphereBasic(Vector3 rayCenter, float sphereRadius, int layer = 0)
	{
		bool sphereRayHit = false;
		int layerMask = 1 << layer;
		
		if(Physics.CheckSphere(rayCenter, sphereRadius, layerMask))
		{
			sphereRayHit = true;
		}

		return sphereRayHit;
	}


	public bool CanJumpCheck()
	{
		float rayLength = 2.0f;
		// Unlike HitTheWall and WallJumpCheckNear, this 2-unit forward check does not depend on
		// the wall-jump flag.
		bool canJumpToWall = CastRay(_transform.position, _transform.forward, rayLength, "JumpingWall", _jumpingWallLayer);

		return canJumpToWall;
	}

	private void CheckCanWallJump()
	{
		// Radius 20; the flag is written only when the sphere result differs from its current
		// value.
		float sphereRadiusThreshold = 20.0f;

		if(CheckSphereBasic(_transform.position, sphereRadiusThreshold, _jumpingWallLayer))
		{
			if(!_enableCanWallJump)
			{
				_enableCanWallJump = true;
			}
		}
		else
		{
			if(_enableCanWallJump)
			{
				_enableCanWallJump = false;
			}
		}
	}

	public bool HitTheWall()
	{
		bool hitWall = false;

		if(_enableCanWallJump)
		{
			// Reaches 0.2 past the controller radius; a radius of 0.5 gives a 0.7-unit ray.
			float rayLength = _playerMotor.controller.radius + 0.1f + 0.1f;
			hitWall = CastRay(_transform.position, _transform.forward, rayLength, "JumpingWall", _jumpingWallLayer);
		}
	
		return hitWall;
	}

	public bool IsGrounded()
	{
		Vector3 rayCenter = _transform.position - _characterHalfSize;
			
		// The grounding checks differ only in ray length: 0.5 here, 2.0 for animation, 0.25 for
		// the camera and 10 for CanHitDown.
		bool grounded = CastRayBasic(rayCenter, Vector3.down, 0.5f, _defaultLayer) ? true : false;

		return grounded;
	}

	// Use this in PlayerAnimation.
	public bool IsGroundedForAnimation()
	{
		Vector3 rayCenter = _transform.position - _characterHalfSize;

		bool grounded = CastRayBasic(rayCenter, Vector3.down, 2.0f, _defaultLayer) ? true : false;
		
		return grounded;
	}

	public bool IsGroundedForCameraLastYPosition()
	{
		Vector3 rayCenter = _transform.position - _characterHalfSize;
		
		bool grounded = CastRayBasic(rayCenter, Vector3.down, 0.25f, _defaultLayer) ? true : false;
		
		return grounded;
	}

	public bool IsGroundedForJump()
	{
		bool canJump = false;

		Vector3 rayCenter_frontHeel = _frontHeel.position;
		Vector3 rayCenter_backHeel = _backHeel.position;

		// Both heel rays share this length, so a heel at local y 0.2 gives 3.2 units, and they
		// test layer 0 with any tag.
		float rayLength = 3.0f + _heelYPos;

		bool frontGrounded = CastRayBasic(rayCenter_frontHeel, Vector3.down, rayLength, 0);
		bool backGrounded = CastRayBasic(rayCenter_backHeel, Vector3.down, rayLength, 0);

		// Only allow jump if back groundRay is hitted and front groundRay isn't.
		if(!frontGrounded && backGrounded)
		{
			canJump = true;
		}
		else
		{
			canJump = false;
		}

		return canJump;
	}

	public bool WallJumpCheckNear()
	{
		bool wallJump = false;

		if(_enableCanWallJump)
		{
			// The ray length comes from PlayerMotor's doWallJumpThreshold, so changing that field
			// changes how close the wall must be.
			float distance = _playerMotor.doWallJumpThreshold;

			wallJump = CastRay(_transform.position, _transform.forward, distance, "JumpingWall", _jumpingWallLayer);
		}

		return wallJump;
	}

	public bool WallJumpCheckFar()
	{
		bool canWallJumpFar = false;
		float wallJumpCheckDistance = 15.0f;
		bool checkStraightWall = CastRay(_transform.position, -_transform.forward, wallJumpCheckDistance, "JumpingWall", _jumpingWallLayer);
		
		// Backward plus up, normalized, points 45 degrees above straight back.
		Vector3 lookDir = -_transform.forward + _transform.up;
		lookDir.Normalize();
		bool checkCornerWall = CastRay(_transform.position, lookDir, wallJumpCheckDistance, "JumpingWall", _jumpingWallLayer);

		// Both branches need the corner ray, so the result equals checkCornerWall; the
		// straight-back ray can still update _rayCastHit.
		if((checkCornerWall && !checkStraightWall) || (checkCornerWall && checkStraightWall))
		{
			canWallJumpFar = true;
		}
		
		return canWallJumpFar;
	}

	public bool CheckForIceGround()
	{
		bool onIce = false;

		// Casts from the transform position, not the controller bottom, on layer 0, and the first
		// collider hit must be tagged IceGround.
		onIce = CastRay(_transform.position, Vector3.down, 2.0f, "IceGround", 0);

		return onIce;
	}

	public bool CanHitDown()
	{
		bool canHitDown = false;

		Vector3 rayCenter = _transform.position - _characterHalfSize;
		
		canHitDown = CastRayBasic(rayCenter, Vector3.down, 10.0f, _defaultLayer);

		return canHitDown;
	}

	public float GroundAngle()
	{
		float angle = 0.0f;

		// Used for the angle of player's model. (Character rotation)
		if(CastRay(transform.position, -Vector3.up, 4.0f))
		{
			// CastRay's defaults mean only an Untagged collider on layer 0 counts, or 0 is
			// returned. Flat ground, whose normal is 90 degrees from right, gives 0. A normal
			// tilted 30 degrees toward +x gives 60, then 30, then 7.5.
			float _tempAngle = Vector3.Angle(_rayCastHit.normal, Vector3.right);
			
			// Model tilt to the right or left direction?
			_tempAngle = 90.0f - _tempAngle;
			
			// For smoothness
			angle = _tempAngle * 0.25f;
		}

		return angle;
	}

	public bool DoPullingUp()
	{
		// Casts 2 units along world x with the sign of PlayerMotor.rotDirection, so -1 casts left.
		return CastRayBasic(_transform.position, Vector3.right * _playerMotor.rotDirection, 2.0f, _defaultLayer);
	}

	public bool CheckLeftHandle()
	{
		bool isVerticalModeHandleLeft = CheckTheTrigger(_playerState.isClimbingUp, Vector3.left);
		
		return isVerticalModeHandleLeft;
	}
	
	public bool CheckRightHandle()
	{
		bool isVerticalModeHandleRight = CheckTheTrigger(_playerState.isClimbingUp, Vector3.right);
		
		return isVerticalModeHandleRight;
	}
	
	public bool CheckfLeftGround()
	{
		bool isVerticalModeLeftGround = CheckTheTrigger(_playerState.isClimbingUp, Vector3.left, true);

		return isVerticalModeLeftGround;
	}
	
	public bool CheckRightGround()
	{
		bool isVerticalModeRightGround = CheckTheTrigger(_playerState.isClimbingUp, Vector3.right, true);

		return isVerticalModeRightGround;
	}

	private bool CheckTheTrigger(bool isClimbingUp, Vector3 tempDirection, bool checkForGround = false)
	{
		bool CheckTrigger = false;

		float rayLength = 12.0f;
		// Handle checks use layer index 9, while ground checks fall back to CastRay's default
		// layer 0.
		int layerChecking = 9;
		string triggerTag;

		Vector3 leftRayDirection = Vector3.zero;
		Vector3 rightRayDirection = Vector3.zero;

		// Small adjustment for raycast position, So the raycast will alway works perfectly.
		Vector3 adjustmentRightPos = _transform.position + _transform.right;
		// Ray origins sit one unit to each side of the transform along its right axis.
		Vector3 adjustmentLeftPos = _transform.position - _transform.right;
		Vector3 leftUpDir = -_transform.right + Vector3.up * 0.5f;
		Vector3 rightUpDir = _transform.right + Vector3.up * 0.5f;
		Vector3 leftDownDir = -_transform.right - Vector3.up * 0.5f;
		Vector3 rightDownDir = _transform.right - Vector3.up * 0.5f;
		Vector3 leftDir = -_transform.right;		// Left dir
		Vector3 rightDir = _transform.right;		// Right dir

		// While climbing up, the side rays rise half a unit per unit sideways and look for the
		// up-trigger tag; otherwise they fall by the same slope and look for the down-trigger tag.
		if(isClimbingUp)
		{
			leftRayDirection = leftUpDir;			// VerticalModeLeftTrigger Ray, character's up tilt to left.
			rightRayDirection = rightUpDir;	// VerticalModeRightTrigger Ray, character's up tilt to right.
			triggerTag = "VerticalModeUpTrigger";
		}
		else
		{
			leftRayDirection = leftDownDir;		// VerticalModeLeftTrigger Ray, character's down tilt to left.
			rightRayDirection = rightDownDir;	// VerticalModeRightTrigger Ray character's down tilt to right.
			triggerTag = "VerticalModeDownTrigger";
		}

		// CheckForGround
		if(!checkForGround)
		{
			// Any direction other than Vector3.left is treated as right.
			if(tempDirection == Vector3.left)
			{
				CheckTrigger = CastRay(adjustmentLeftPos, leftRayDirection, rayLength, triggerTag, layerChecking);
			}
			else
			{
				CheckTrigger = CastRay(adjustmentRightPos, rightRayDirection, rayLength, triggerTag, layerChecking);
			}
		}
		else
		{
			if(tempDirection == Vector3.left)
			{
				// Ground checks ignore the climb direction and cast straight sideways for
				// HorizontalModeTrigger.
				CheckTrigger = CastRay(adjustmentLeftPos, leftDir, rayLength, "HorizontalModeTrigger");
			}
			else
			{
				CheckTrigger = CastRay(adjustmentRightPos, rightDir, rayLength, "HorizontalModeTrigger");
			}
		}
			
		return CheckTrigger;
	}
}
