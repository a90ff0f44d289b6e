/*
 * Drives a chasing boss along a path by easing its speed toward a target set from the player's
 * speed and distance, and turns its mesh to face the player. Update picks the target speed and
 * change rate, moves the current speed toward it with MoveTowards and passes it to MoveAlongPath.
 * LateUpdate uses the player position that Update stored that frame. A once-per-second check halts
 * the boss when it is more than five units past the player on x. Trigger events can override the
 * target speed, switch animations or reset the boss, so their handlers write the same fields
 * Update reads.
 */
using UnityEngine;

public class Boss_1_Follow : MonoBehaviour {

	/// <summary>
	/// Distance bands: from 8 up to 17 the boss runs a little faster than the player, at 17 or more
	/// much faster, and under 8 slower while attacking.
	/// </summary>
	private float _distanceThreshold = 8f;
	private float _maxDistanceThreshold = 17f;
	/// <summary>
	/// Upper clamp on the target speed, so player speed plus 10 never goes past 29.
	/// </summary>
	private float _maxSpeed = 29f;
	private float _lowSpeed = 14f;
	private float _reverseDistanceThreshold = 5f;

	private MoveAlongPath _moveAlongPath;
	private PlayerMotor _playerMotor;
	private PlayerState _playerState;
	private Transform _player;
	private Transform _mesh;
	private Transform _transform;
	private float _speed;
	private float _tmpSpeed;
	/// <summary>
	/// Units per second by which _speed may move toward _tmpSpeed; while overridden it keeps
	/// whatever value Update last chose.
	/// </summary>
	private float _tmpMult;
	private Vector3 _finalPlayerPos;
	private Vector3 _refVel;
	private bool _playerIsInFront;
	private bool _overrideSpeed;
	private Animation _boss_1_Animation;
	
	void Awake () {
		_transform = transform;
		_moveAlongPath = GetComponent<MoveAlongPath>();
		_mesh = _transform.FindChild("_Mesh");
		_speed = _lowSpeed;
		_boss_1_Animation = GetComponentInChildren<Animation>();
	}

	//----------- Register Events and Actions -----------//
	void OnEnable () {
		// event
		
		// action
		// BossActionTrigger - OnChangeSpeed
		BossActionTrigger.OnChangeSpeed += SpeedChange;
		// BossActionTrigger - OnChangeAnimation
		BossActionTrigger.OnChangeAnimation += AnimationChange;
		// GameManager - OnResetCharacter
		GameManager.OnResetCharacter += Reset;
		// DeathTrigger - OnPlayerIsDead
		DeathTrigger.OnPlayerIsDead += BossLaugh;
		
	}
	
	//----------- Un-Register Events and Actions -----------//
	void OnDisable () {
		// event
		
		// action
		// BossActionTrigger - OnChangeSpeed
		BossActionTrigger.OnChangeSpeed -= SpeedChange;
		// BossActionTrigger - OnChangeAnimation
		BossActionTrigger.OnChangeAnimation -= AnimationChange;
		// GameManager - OnResetCharacter
		GameManager.OnResetCharacter -= Reset;
		// DeathTrigger - OnPlayerIsDead
		DeathTrigger.OnPlayerIsDead -= BossLaugh;
		
	}

	void Start () {
		_player = GameObject.FindGameObjectWithTag("Player").transform;
		_playerMotor = _player.GetComponent<PlayerMotor>();
		_playerState = _player.GetComponent<PlayerState>();
		InvokeRepeating("IsPlayerInFront", 0.01f, 1f);
	}

	void Update () {
		if (!_overrideSpeed) {
			if (_playerMotor.speed > 0) {
				if (Vector3.Distance(_transform.position, _player.position) >= _maxDistanceThreshold) {
					// Example: player at speed 20 and 20 units away gives 30, which the clamp
					// below cuts to 29.
					_tmpSpeed = _playerMotor.speed + 10f;
					_tmpMult = 10f;
					PlayAnimation("Boss_1_Jaw_OpenCycle");
				}
				else if (Vector3.Distance(_transform.position, _player.position) >= _distanceThreshold) {
					_tmpSpeed = _playerMotor.speed + 3f;
					_tmpMult = 10f;
					PlayAnimation("Boss_1_Jaw_OpenCycle");
				}
				else {
					_tmpSpeed = _playerMotor.speed -4f;
					_tmpMult = 30f;
					PlayAnimation("Boss_1_Attack");
				}
			}
			else if (_playerMotor.speed <= 0) {
				_tmpSpeed = _lowSpeed;
				_tmpMult = 20f;
			}

			// Applied after the distance bands so that being past the player or dead always wins,
			// halting the boss at the fast rate.
			if (!_playerIsInFront || _playerState.isDead) {
				_tmpSpeed = 0;
				_tmpMult = 30f;
			}
			
			_tmpSpeed = Mathf.Min(_tmpSpeed, _maxSpeed);
		}
		
		// At rate 10 and 60 frames per second the speed changes by at most about 0.17 per frame,
		// so a band change ramps in instead of jumping.
		_speed = Mathf.MoveTowards(_speed, _tmpSpeed, Time.deltaTime * _tmpMult);
		_moveAlongPath.speed = _speed;
		_finalPlayerPos = _player.position;
	}

	void LateUpdate () {
		// _refVel carries the damping velocity between frames, so the mesh looks at a point
		// trailing the player by about one second of smoothing.
		Vector3 _smoothLookPoint = Vector3.SmoothDamp(_mesh.position, _finalPlayerPos, ref _refVel, 1f);
		_mesh.LookAt(_smoothLookPoint);
	}

	void IsPlayerInFront () {
		// Example: player x 100 and boss x 104 gives true; boss x 106 gives false, and Update
		// halts the boss until the next check a second later.
		_playerIsInFront = _transform.position.x <= _player.position.x + _reverseDistanceThreshold ? true : false;
	}

	void SpeedChange(bool overrideSpeed, float newSpeed) {
		if (overrideSpeed) {
			_overrideSpeed = true;
			_tmpSpeed = newSpeed;
		}
		else {
			_overrideSpeed = false;
		}
	}

	void PlayAnimation (string animationName) {
		// Update calls this every frame, so the check keeps the clip from restarting each frame.
		if (!_boss_1_Animation.IsPlaying(animationName)) {
			_boss_1_Animation.CrossFadeQueued(animationName, 0.2f, QueueMode.PlayNow);
		}
	}

	void BossLaugh () {
		_boss_1_Animation.CrossFade("Boss_1_Laugh", 0.1f);
	}

	void AnimationChange () {
		_boss_1_Animation.CrossFade("Boss_1_Angry", 0.1f);
	}

	void Reset () {
		_overrideSpeed = false;
		// _tmpSpeed is left alone because the next non-overridden Update recomputes it; the player
		// counts as in front until the repeating check runs again.
		_speed = _lowSpeed;
		_playerIsInFront = true;
	}
}
