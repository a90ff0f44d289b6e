/*
 * Drives a boss that runs ahead of the player on x, speeding up when the player is close and
 * slowing or stopping when far, and turns its mesh toward the player. Update picks a target speed
 * and rate and eases toward it for MoveAlongPath. A once-per-second check halts the boss if it is
 * not at least five units ahead on x. LateUpdate turns the mesh and, while the player is alive and
 * no override is active, snaps the boss five units ahead of the player. Checkpoint, death, reset
 * and speed-override events set the flags these steps read.
 */
using UnityEngine;

public class Boss_4_Follow : MonoBehaviour {

	private float _distanceThreshold = 25f;
	private float _maxDistanceThreshold = 35f;
	private float _maxSpeed = 29f;
	private float _lowSpeed = 14f;
	private float _reverseDistanceThreshold = 5f;
	public AudioClip bossFlee;
	
	private MoveAlongPath _moveAlongPath;
	private PlayerMotor _playerMotor;
	private Transform _player;
	private Transform _mesh;
	private Transform _transform;
	private float _speed;
	private float _tmpSpeed;
	private float _tmpMult;
	private Vector3 _finalPlayerPos;
	private Vector3 _refVel;
	private bool _playerIsInBack;
	private bool _overrideSpeed;
	private bool _checkPointReached;
	private bool _playerIsDead;
	
	void Awake () {
		_transform = transform;
		_moveAlongPath = GetComponent<MoveAlongPath>();
		_mesh = _transform.FindChild("_Mesh");
		_speed = _lowSpeed;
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
		DeathTrigger.OnPlayerIsDead += PlayerIsDead;
		// CheckPointTrigger - OnActivateCheckPoint
		CheckPointTrigger.OnActivateCheckPoint += CheckPoint;
		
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
		DeathTrigger.OnPlayerIsDead -= PlayerIsDead;
		// CheckPointTrigger - OnActivateCheckPoint
		CheckPointTrigger.OnActivateCheckPoint -= CheckPoint;
		
	}

	void Start () {
		_player = GameObject.FindGameObjectWithTag("Player").transform;
		_playerMotor = _player.GetComponent<PlayerMotor>();
		InvokeRepeating("IsPlayerInBack", 0.01f, 1f);
	}

	void Update () {

		if (!_overrideSpeed) {
			if (_playerMotor.speed > 0) {
				if (Vector3.Distance(_transform.position, _player.position) >= _maxDistanceThreshold) {
					// At 35 or more units away the boss stops.
					_tmpSpeed = 0f;
					_tmpMult = 10f;
				}
				else if (Vector3.Distance(_transform.position, _player.position) >= _distanceThreshold) {
					// From 25 up to 35 it goes 10 slower than the player; for example, player
					// speed 20 gives 10.
					_tmpSpeed = _playerMotor.speed - 10f;
					_tmpMult = 10f;
				}
				else {
					// Under 25 it goes 4 faster than the player, capped at 29 below.
					_tmpSpeed = _playerMotor.speed + 4f;
					_tmpMult = 10f;
				}
			}

			// A stopped player matches no branch above, so the previous target stands unless this
			// check halts the boss.
			if (!_playerIsInBack) {
				_tmpSpeed = 0;
				_tmpMult = 30f;
			}
			
			_tmpSpeed = Mathf.Min(_tmpSpeed, _maxSpeed);
		}
		
		_speed = Mathf.MoveTowards(_speed, _tmpSpeed, Time.deltaTime * _tmpMult);
		_moveAlongPath.speed = _speed;
		_finalPlayerPos = _player.position;
	}

	void LateUpdate () {
		Vector3 _smoothLookPoint = Vector3.SmoothDamp(_mesh.position, _finalPlayerPos, ref _refVel, 1f);
		// The mesh faces a point that trails the player through one second of damping, with
		// _refVel kept between frames.
		_mesh.LookAt(_smoothLookPoint);

		// if Monster is too close to the player then move it forward
		if (!_playerIsDead && !_overrideSpeed) {
			if (_transform.position.x - _player.position.x < 5f) {
				// Copies the player's whole position plus 5 on x. Example: player at (100, 2, 0)
				// and boss x 103 puts the boss at (105, 2, 0).
				_transform.position = _player.position + (Vector3.right * 5f);
			}
		}
	}

	void IsPlayerInBack () {
		// True when boss x is at least player x plus 5; for example, player x 100 needs boss x 105
		// or more.
		_playerIsInBack = _transform.position.x >= _player.position.x + _reverseDistanceThreshold ? true : false;
	}

	void SpeedChange(bool overrideSpeed, float newSpeed) {
		if (overrideSpeed) {
			_overrideSpeed = true;
			_tmpSpeed = newSpeed;
			_tmpMult = 20f;
		}
		else {
			_overrideSpeed = false;
		}
	}

	void AnimationChange () {
		UnitySingleton<AudioManager>.Instance.PlaySFX(bossFlee, SoundType.SFX, 1f, 1f, true);
	}

	void Reset() {
		// Once any checkpoint event has arrived the override stays on after a reset, so Update
		// keeps the target of 14 set next instead of recomputing it.
		_overrideSpeed = _checkPointReached ? true : false; //keep the speed override status
		_tmpSpeed = _lowSpeed;
		_playerIsDead = false;
	}

	void PlayerIsDead() {
		_playerIsDead = true;
	}

	void CheckPoint(int id) {
		_checkPointReached = true;
	}
}
