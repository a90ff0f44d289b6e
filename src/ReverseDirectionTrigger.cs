/*
 * Raises the static OnReverseDirection event when the Player-tagged object enters this trigger
 * while its motor's rotDirection differs from newDirection.
 */
using UnityEngine;

public class ReverseDirectionTrigger : MonoBehaviour
{
	public static event System.Action OnReverseDirection;
	private PlayerMotor _playerMotor;
	public int newDirection = 1;

	void Start ()
	{
		_playerMotor = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMotor>();
	}

	private void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("Player"))
		{
			// Entering with the same direction already set raises nothing.
			if(_playerMotor.rotDirection != newDirection)
			{
				if(OnReverseDirection != null)
					OnReverseDirection();
			}
		}
	}
}
