/*
 * Parks a bubble object far above the level and follows the player each frame while swimming is
 * enabled. It parks the object again on character reset. The coroutine is started and stopped by
 * its string name so Reset can stop it.
 */
using UnityEngine;
using System.Collections;

public class BubblesTrail : MonoBehaviour 
{
	private Transform _transform;
	private Transform _player;
	/// <summary>
	/// Off-screen parking position, used in Awake and again after Reset.
	/// </summary>
	private Vector3 _bubbleStartPosition  = new Vector3(0.0f, 9999.0f, 0.0f);
	private bool _canSwim;

	private void Awake()
	{
		_transform = transform;

		_transform.position = _bubbleStartPosition;
	}

	private void Start()
	{
		_player = GameObject.FindGameObjectWithTag("Player").transform;
	}

	private void OnEnable()
	{
		SwimModeTrigger.OnSwimMode += Swim;
		GameManager.OnResetCharacter += Reset;
	}

	private void OnDisable()
	{
		SwimModeTrigger.OnSwimMode -= Swim;
		GameManager.OnResetCharacter -= Reset;
	}

	private void Swim(bool canSwim)
	{
		_canSwim = canSwim;

		if(_canSwim)
		{
			CapeOn();
		}
		else
		{
			CapeOff();
		}
	}

	// Turn on the cape
	private void CapeOn()
	{
		// Make the cape follow player
		StartCoroutine("MoveCape");
	}

	// Turn off the cape
	private void CapeOff()
	{
	}

	// Reset cape
	private void Reset()
	{
		StopCoroutine("MoveCape");
		_transform.position = _bubbleStartPosition;
	}

	private IEnumerator MoveCape()
	{
		// The loop ends on the first frame after a swim event clears _canSwim, and the object
		// stays where it last was.
		while(_canSwim)
		{
			_transform.position = _player.position - Vector3.right * 0.5f;
			yield return null;
		}
	}
}
