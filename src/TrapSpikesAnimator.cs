/*
 * Hides spike meshes below their start positions and raises them one after another when the
 * TrapStarter fires, then hides them again on character reset. The travel distance is the height
 * of this object's BoxCollider. That same collider is enabled on PlayerEnter and disabled on
 * Reset.
 */
using UnityEngine;
using System.Collections;

public class TrapSpikesAnimator : MonoBehaviour
{
	public float timeOffset;
	public float waitTime;
	public float speed;
	public AnimationCurve animationCurve;
	public AudioClip trapSfx;

	private BoxCollider _trapSpikeTrigger;
	private Vector3[] _meshStartPosition;
	private Transform[] _meshTransform;
	
	private float _moveThreshold;

	private TrapStarter _trapStarter;

	private void Awake()
	{
		_trapStarter = transform.parent.parent.gameObject.GetComponentInChildren<TrapStarter>();
		_trapSpikeTrigger = GetComponent<BoxCollider>();
		_trapSpikeTrigger.enabled = false;

		_meshTransform = transform.parent.GetChildsByComponent("MeshRenderer");

		_meshStartPosition = new Vector3[_meshTransform.Length];
		for(int i = 0; i < _meshTransform.Length; i++)
		{
			_meshStartPosition[i] = _meshTransform[i].localPosition;
		}

		_moveThreshold = _trapSpikeTrigger.size.y;
	}

	private void Start()
	{
		for(int i = 0; i < _meshTransform.Length; i++) // Move spikes to start position.
		{
			_meshTransform[i].localPosition -= _meshTransform[i].up * _moveThreshold;
		}
	}

	private void OnEnable()
	{
		_trapStarter.OnPlayerEnter += PlayerEnter;
		GameManager.OnResetCharacter += Reset;
	}

	private void OnDisable()
	{
		_trapStarter.OnPlayerEnter -= PlayerEnter;
		GameManager.OnResetCharacter -= Reset;
	}

	private void PlayerEnter()
	{
		for(int i = 0; i < _meshTransform.Length; i++)
		{
			StartCoroutine(MoveUp(_meshTransform[i], i));
		}

		_trapSpikeTrigger.enabled = true;
	}

	private IEnumerator MoveUp(Transform meshTransform, int id)
	{
		float _pitch = Random.Range(1.00f, 1.50f);

		Vector3 _currentPosition = meshTransform.localPosition;
		Vector3 _finalPosition = _currentPosition;
		float _t = 0.0f;

		// Spike i waits i times waitTime plus timeOffset, so waitTime 0.1 and timeOffset 0.2 start
		// spike 2 after 0.4 s. Its start position was captured before the wait.
		yield return new WaitForSeconds(id * waitTime + timeOffset);

		// Play sfx (Only do this once)
		if(id == 0)
		{
			// Only the first spike plays the sound, although every coroutine draws a pitch.
			UnitySingleton<AudioManager>.Instance.
				PlaySFX(trapSfx, SoundType.SFX, 1.0f, _pitch, true);
		}
			
		// Move spike trap
		while(_t < 1.0f / speed)
		{
			_t += Time.deltaTime;
			// Runs for 1/speed seconds while the curve is sampled from 0 to 1, so a speed of 2
			// raises a spike in half a second.
			_finalPosition = _currentPosition + meshTransform.up * animationCurve.Evaluate(_t * speed) * _moveThreshold;
			meshTransform.localPosition = _finalPosition;
			yield return null;
		}
	}

	private void Reset()
	{
		StopAllCoroutines();
		for(int i = 0; i < _meshTransform.Length; i++)
		{
			_meshTransform[i].localPosition = _meshStartPosition[i];
			// Restores the positions recorded in Awake and lowers them again, matching what Start
			// does.
			_meshTransform[i].localPosition -= _meshTransform[i].up * _moveThreshold;
		}

		_trapSpikeTrigger.enabled = false;
	}
}
