/*
 * Tells listeners through OnPlayerTrigger when the player comes near a point and when it leaves,
 * in one of two modes. With createTrigger, a sphere trigger sized to the pre distance reports
 * enter and exit, counting only contacts within 5 units on z. Otherwise IsPlayerNear polls on a
 * timer and uses separate distances for entering and leaving. Inspector overrides replace the
 * default 45 and 15 distances and the 0.5-second poll interval, and a character reset clears the
 * near flag without raising the event.
 */
using UnityEngine;
using System;

public class CheckDistance : MonoBehaviour {
	
	public event Action<bool> OnPlayerTrigger;

	public bool overrideDistance;
	public bool overrideTime;
	public float preDistance;
	public float postDistance;
	public float searchTime;
	public bool createTrigger;
	public bool showDistance;

	[HideInInspector]
	public Vector3 _distanceCheckPoint;
	[HideInInspector]
	public float _preDistance = 45f;
	[HideInInspector]
	public float _postDistance = 15f;
	[HideInInspector]
	public bool isPlayerNear;
	private Transform _player;
	/// <summary>
	/// Starts at 0, so the first poll can never set near; entering needs an earlier, larger
	/// distance to compare against.
	/// </summary>
	private float _lastDistance;
	private float _searchTime = 0.5f;
	private float _zThreshold = 5f;
	
	void Awake () {
		_distanceCheckPoint = transform.position;
		
		if (createTrigger) {
			CreateTrigger();
		}
	}

	//----------- Register Events and Actions -----------//
	void OnEnable () {
		// event
		
		// action
		// GameManager - _onResetCharacter
		GameManager.OnResetCharacter += Reset;
	}
	
	//----------- Un-Register Events and Actions -----------//
	void OnDisable () {
		// event
		
		// action
		// GameManager - _onResetCharacter
		GameManager.OnResetCharacter -= Reset;
	}

	void Start () {
		_player = GameObject.FindGameObjectWithTag("Player").transform;
		if (!createTrigger) {
			float time = overrideTime ? searchTime : _searchTime;
			InvokeRepeating("IsPlayerNear", 0.01f, time);
		}
	}

	void OnDrawGizmosSelected () {
		if (Debug.isDebugBuild) {
			_distanceCheckPoint = transform.position;
			float _tmpPreDistance = overrideDistance ? preDistance : _preDistance;
			float _tmpPostDistance = overrideDistance ? postDistance : _postDistance;
			if (showDistance) {
				Gizmos.color = Color.green;
				Gizmos.DrawWireSphere(_distanceCheckPoint, _tmpPreDistance);
				if (!createTrigger) {
					Gizmos.color = Color.blue;
					Gizmos.DrawWireSphere(_distanceCheckPoint, _tmpPostDistance);
				}
			}
		}
	}

	// created to improve performance from Update to InvokeRepeating
	void IsPlayerNear () {
		float distance = Vector3.Distance(_player.position, _distanceCheckPoint);
		float _tmpPreDistance = overrideDistance ? preDistance : _preDistance;
		float _tmpPostDistance = overrideDistance ? postDistance : _postDistance;

		if (distance <= _tmpPreDistance && !isPlayerNear) {
			// Entering needs the player within the pre distance and closer than at the last poll.
			// With the defaults, 40 after 42 sets near, but 40 after 38 does not.
			if (distance < _lastDistance) {
				isPlayerNear = true;
				if (OnPlayerTrigger != null) {
					OnPlayerTrigger(isPlayerNear);
				}
			}
		}
		else if (distance > _tmpPostDistance && isPlayerNear && distance > _lastDistance) {
			// Leaving needs the player beyond the post distance and farther than at the last poll;
			// for example, 16 after 14 clears near.
			isPlayerNear = false;
			if (OnPlayerTrigger != null) {
				OnPlayerTrigger(isPlayerNear);
			}
		}
		_lastDistance = distance;
	}

	void CreateTrigger () {
		SphereCollider _collider = gameObject.AddComponent<SphereCollider>();
		float _tmpPreDistance = overrideDistance ? preDistance : _preDistance;
		// The distance point equals the position taken in Awake, so the center comes out as zero.
		_collider.center = _distanceCheckPoint - transform.position;
		_collider.isTrigger = true;
		_collider.radius = _tmpPreDistance;
		// Puts the whole object on Ignore Raycast so the sphere does not block raycasts.
		gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
	}
	
	public virtual void OnTriggerEnter (Collider col) {
		if (col.CompareTag("Player") && !isPlayerNear) {
			// Contacts 5 or more units apart on z do not count.
			if (Mathf.Abs(col.transform.position.z - transform.position.z) < _zThreshold) {
				SendEvent(true);
			}
		}
	}

	void OnTriggerExit (Collider col) {
		if (col.CompareTag("Player") && isPlayerNear) {
			if (Mathf.Abs(col.transform.position.z - transform.position.z) < _zThreshold) {		
				SendEvent(false);
			}
		}
	}

	protected void SendEvent (bool state) {
		isPlayerNear = state;
		if (OnPlayerTrigger != null) {
			OnPlayerTrigger(isPlayerNear);
		}
	}

	void Reset () {
		// Listeners are not told about this change.
		isPlayerNear = false;
	}
}
