/*
 * Paces a boss along a path using only the x separation between it and the player, and keeps it at
 * least 25 units further along x than the player. Update picks a target speed and eases toward it
 * for MoveAlongPath, unless a trigger event has overridden the target. LateUpdate then fixes the
 * mesh rotation and pushes the boss forward on x if it has fallen inside that 25-unit margin, even
 * while the speed is overridden.
 */
using UnityEngine;

public class Boss_3_Follow : MonoBehaviour {

	private float _distanceThreshold = 40f;
	private float _maxDistanceThreshold = 25f;
	private float _maxSpeed = 28f;
	private float _lowSpeed = 14f;
	public AudioClip _bossFlee;
	
	private MoveAlongPath _moveAlongPath;
	private PlayerMotor _playerMotor;
	private Transform _player;
	private Transform _mesh;
	private Transform _transform;
	private float _speed;
	private float _tmpSpeed;
	private float _tmpMult;
	private bool _overrideSpeed;
	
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
		
	}

	void Start () {
		_player = GameObject.FindGameObjectWithTag("Player").transform;
		_playerMotor = _player.GetComponent<PlayerMotor>();
	}

	void Update () {
		if (!_overrideSpeed) {
			if (_playerMotor.speed > 0) {
				// Zeroing y and z makes both distance checks measure x separation only.
				Vector3 _bossXPosition = new Vector3(_transform.position.x, 0, 0);
				Vector3 _playerXPosition = new Vector3(_player.position.x, 0, 0);
				// At 40 or more apart on x the boss stops.
				if (Vector3.Distance(_bossXPosition, _playerXPosition) >= _distanceThreshold) {
					_tmpSpeed = 0f;
					_tmpMult = 10f;
				}
				else if (Vector3.Distance(_bossXPosition, _playerXPosition) >= _maxDistanceThreshold + 5) {
					// From 30 up to 40 apart the boss goes 5 slower than the player; under 30 it
					// matches the player's speed.
					_tmpSpeed = _playerMotor.speed - 5f;
					_tmpMult = 10f;
				}
				else {
					_tmpSpeed = _playerMotor.speed;
					_tmpMult = 10f;
				}
			}
			else if (_playerMotor.speed <= 0) {
				_tmpSpeed = 0f;
				_tmpMult = 20f;
			}
			
			_tmpSpeed = Mathf.Min(_tmpSpeed, _maxSpeed);
		}
		
		_speed = Mathf.MoveTowards(_speed, _tmpSpeed, Time.deltaTime * _tmpMult);
		_moveAlongPath.speed = _speed;
	}

	void LateUpdate () {
		// Reapplied every frame so path movement cannot turn the mesh.
		_mesh.transform.eulerAngles = new Vector3(0, 180, 0);
		Vector3 _pos = _transform.position;
		// Example: player x 100 and boss x 120 moves the boss to 125, while boss x 130 stays where
		// it is.
		_pos.x = Mathf.Max(_player.transform.position.x + _maxDistanceThreshold, _transform.position.x);
		_transform.position = _pos;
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
	
	void AnimationChange () {
		UnitySingleton<AudioManager>.Instance.PlaySFX(_bossFlee, SoundType.SFX, 1f, 1f, true);
	}
	
	void Reset() {
		_overrideSpeed = false;
		// Clears the override so Update chooses targets again, and restarts easing from the low
		// speed of 14.
		_speed = _lowSpeed;
	}
}
