using UnityEngine;

public class PlayerResetPosition : MonoBehaviour 
{
	private PlayerMotor _playerMotor;

	private Vector3 _firstSpawnPosition;
	private Vector3 _checkPointPosition;
	private bool _reachCheckPoint;
	private Transform _transform;
	private int _savedRotDirection;

	private void Awake()
	{
		_transform = transform;
		_playerMotor = GetComponent<PlayerMotor>();

		_firstSpawnPosition = GameObject.Find("CharacterSpawnPoint").transform.position;
		_checkPointPosition = _firstSpawnPosition;
	}

	private void OnEnable()
	{
		GameManager.OnResetCharacter += ResetCharacter;
		CheckPointTrigger.CheckPointPosition += CheckPointPosition;
	}

	private void OnDisable()
	{
		GameManager.OnResetCharacter -= ResetCharacter;
		CheckPointTrigger.CheckPointPosition -= CheckPointPosition;
	}

	private void ResetCharacter()
	{
		// Default right direction
		int defaultRightDirection = 1;

		// If you didn't reach you'r first checkpoint then teleport to first spawn position 
		if(!_reachCheckPoint)
		{
			_checkPointPosition = _firstSpawnPosition;
			_savedRotDirection = defaultRightDirection;
		}

		// Reset character to your last checkpoint position and direction

		_transform.position = _checkPointPosition;
		_playerMotor.rotDirection = _savedRotDirection;
	}

	private void CheckPointPosition(Vector3 checkPointPosition, int rotDirection)
	{
		// If this is your first checkpoint.
		if(!_reachCheckPoint)
		{
			_reachCheckPoint = true;
		}

		// Save the checkpoint position
		_checkPointPosition = checkPointPosition;

		// Save the rotation
		_savedRotDirection = rotDirection;
	}
}
