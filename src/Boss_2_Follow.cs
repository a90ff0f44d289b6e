/*
 * Sets a boss's path speed from the player's speed and distance, plays its shooting and flee
 * sounds, and turns its mesh toward a look target that only events move. Update chooses a target
 * speed and rate and eases the current speed toward it for MoveAlongPath, while LateUpdate smooths
 * the mesh's facing toward _targetLookVector. Projectile events aim that target just behind the
 * boss on x. Resets aim it at a point near _BossResetPoint once any checkpoint event has arrived,
 * or at the world origin before that.
 */
using UnityEngine;

public class Boss_2_Follow : MonoBehaviour {

	private float _distanceThreshold = 30f;
	private float _maxDistanceThreshold = 35f;
	private float _maxSpeed = 23f;
	private float _lowSpeed = 13f;
	public AudioClip _bossShooting;
	public AudioClip _bossFlee;

	private MoveAlongPath _moveAlongPath;
	private PlayerMotor _playerMotor;
	private Transform _player;
	private Transform _mesh;
	private Transform _transform;
	private float _speed;
	private float _tmpSpeed;
	private float _tmpMult;
	private Vector3 _refVel;
	private bool _overrideSpeed;
	private bool _checkPointReached;
	/// <summary>
	/// Starts at the world origin; only InstantiateProjectile and Reset change it.
	/// </summary>
	private Vector3 _targetLookVector;
	private Transform _bossResetPoint;
	
	void Awake () {
		_transform = transform;
		_moveAlongPath = GetComponent<MoveAlongPath>();
		_mesh = _transform.FindChild("_Mesh");
		_speed = _lowSpeed;
		_targetLookVector = Vector3.zero;
		// Requires this object to have a parent with a child named _BossResetPoint, which Reset
		// reads after a checkpoint.
		_bossResetPoint = transform.parent.Find("_BossResetPoint");
	}

	//----------- Register Events and Actions -----------//
	void OnEnable () {
		// event
		
		// action
		// BossActionTrigger - OnChangeSpeed
		BossActionTrigger.OnChangeSpeed += SpeedChange;
		// BossActionTrigger - OnChangeAnimation
		BossActionTrigger.OnChangeAnimation += AnimationChange;
		// Boss_2_InstantiateProjectileTrigger - OnInstantiateProjectile
		Boss_2_InstantiateProjectileTrigger.OnInstantiateProjectile += InstantiateProjectile;
		// GameManager - OnResetCharacter
		GameManager.OnResetCharacter += Reset;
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
		// Boss_2_InstantiateProjectileTrigger - OnInstantiateProjectile
		Boss_2_InstantiateProjectileTrigger.OnInstantiateProjectile -= InstantiateProjectile;
		// GameManager - OnResetCharacter
		GameManager.OnResetCharacter -= Reset;
		// CheckPointTrigger - OnActivateCheckPoint
		CheckPointTrigger.OnActivateCheckPoint -= CheckPoint;
		
	}

	void Start () {
		_player = GameObject.FindGameObjectWithTag("Player").transform;
		_playerMotor = _player.GetComponent<PlayerMotor>();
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
					// Between 30 and 35 the boss goes 10 slower than the player; for example,
					// player speed 20 gives 10.
					_tmpSpeed = _playerMotor.speed - 10f;
					_tmpMult = 10f;
				}
				else {
					// Under 30 it goes 3 faster than the player, capped at 23 below.
					_tmpSpeed = _playerMotor.speed + 3f;
					_tmpMult = 10f;
				}
			}
			else if (_playerMotor.speed <= 0) {
				// A stopped player stops the boss too, at twice the usual rate.
				_tmpSpeed = 0f;
				_tmpMult = 20f;
			}
			
			_tmpSpeed = Mathf.Min(_tmpSpeed, _maxSpeed);
		}
		
		_speed = Mathf.MoveTowards(_speed, _tmpSpeed, Time.deltaTime * _tmpMult);
		_moveAlongPath.speed = _speed;
	}

	void LateUpdate () {
		// With 0.75-second smoothing the mesh swings toward a new look target instead of snapping
		// to it.
		Vector3 _smoothLookPoint = Vector3.SmoothDamp(_mesh.position, _targetLookVector, ref _refVel, 0.75f);
		_mesh.LookAt(_smoothLookPoint);
	}

	void SpeedChange(bool overrideSpeed, float newSpeed) {
		if (overrideSpeed) {
			_overrideSpeed = true;
			_tmpSpeed = newSpeed;
			// Sets the rate so the override speed is reached at 20 units per second, whatever band
			// ran last.
			_tmpMult = 20f;
		}
		else {
			_overrideSpeed = false;
		}
	}

	void AnimationChange () {
		// play flee sound
		UnitySingleton<AudioManager>.Instance.PlaySFX(_bossFlee, SoundType.SFX, 1f, 1f, true);
	}

	void InstantiateProjectile () {
		// The look target becomes a point 5 units toward negative x from the boss's position at
		// the moment of the shot.
		_targetLookVector = _transform.position - new Vector3(5f, 0, 0);
		// A random pitch between 0.90 and 1.25 makes repeated shots sound different.
		float randomPitch = Random.Range(0.90f, 1.25f);
		UnitySingleton<AudioManager>.Instance.PlaySFX(_bossShooting, SoundType.SFX, 1f, randomPitch, true);
	}

	void Reset() {
		_overrideSpeed = false;
		// With the override cleared, Update replaces this target on the next frame; _speed itself
		// is not reset.
		_tmpSpeed = 0f;
		if (_checkPointReached) {
			_targetLookVector = _bossResetPoint.position - new Vector3(10f, 0, 0);
		}
		else {
			_targetLookVector = Vector3.zero;
		}
	}

	void CheckPoint(int id) {
		// Any checkpoint id sets the flag, and nothing in this class clears it.
		_checkPointReached = true;
	}
}
