/*
 * Tilts, sinks, slides and shakes a platform when its trigger reports a topple, then snaps it back
 * on character reset. BeginFall captures the platform's current local rotation and position. It
 * then advances a 0-to-1 progress value over duration seconds and subtracts curve-scaled offsets
 * from the captured values each frame. Reset stops the coroutine by name and restores the values
 * recorded in Awake.
 */
using UnityEngine;
using System.Collections;

public class TopplePlatform : MonoBehaviour 
{
	public float finalAngle;
	public float yPositionRange;
	public float xPositionRange;
	public float shakeAmount;
	public float shakeSpeed;
	public bool reverseRotation;
	public float duration;

	public AnimationCurve globalAnimationCurve;
	public AnimationCurve yAnimationCurve;
	public AnimationCurve zAnimationCurve;
	public AnimationCurve shakeAnimation;

	public bool useDefaultCurveFor_Y_Position = true;
	public bool useDefaultCurveFor_Z_Position = true;

	private TopplePlatformTrigger _topplePlatformTrigger;
	private Transform _platformTransform;
	private Transform _meshTransform;

	private Vector3 _startEulerAngles;
	private Vector3 _startLocalPosition;

	private int _rotDirection;

	private void Awake()
	{
		// Set Transform
		_platformTransform = transform.parent.GetComponentInChildren<GroundColliderState>().transform;
		_meshTransform = _platformTransform.FindChild("_Mesh");

		// Get Component
		_topplePlatformTrigger = gameObject.GetComponentInChildren<TopplePlatformTrigger>();

		_startEulerAngles = _platformTransform.localEulerAngles;
		_startLocalPosition = _platformTransform.localPosition;

		// Flips the sign of the Z rotation; by default finalAngle is subtracted from the starting
		// angle.
		_rotDirection = reverseRotation ? -1 : 1;
	}

	private void OnEnable()
	{
		_topplePlatformTrigger.OnBeginTopple += BeginTopple;
		GameManager.OnResetCharacter += Reset;
	}

	private void OnDisable()
	{
		_topplePlatformTrigger.OnBeginTopple -= BeginTopple;
		GameManager.OnResetCharacter -= Reset;
	}

	private void BeginTopple()
	{
		StartCoroutine("BeginFall");
	}

	private IEnumerator BeginFall()
	{
		float _t = 0f;
		float platformZRot = 0f;
		float meshXRot = 0f;

		Vector3 _platformLocalEuler = _platformTransform.localEulerAngles;
		Vector3 _platformLocalPosition = _platformTransform.localPosition;
		Vector3 _meshLocalEuler = _meshTransform.localEulerAngles;

		while(_t < 1.0f)
		{
			_t += Time.deltaTime * (1.0f / duration);
			// With finalAngle 90 and the global curve returning 0.5 halfway through, the platform
			// is 45 degrees from its start at that point.
			platformZRot = globalAnimationCurve.Evaluate(_t) * finalAngle * _rotDirection;
			float platformYPos;
			float platformXPos;

			if(useDefaultCurveFor_Y_Position)
			{
				platformYPos = globalAnimationCurve.Evaluate(_t) * yPositionRange;
			}
			else
			{
				platformYPos = yAnimationCurve.Evaluate(_t) * yPositionRange;
			}
			// The Z flag and zAnimationCurve drive the X offset.
			platformXPos = (useDefaultCurveFor_Z_Position ? globalAnimationCurve : zAnimationCurve).Evaluate(_t) * xPositionRange;

			// The shake curve is sampled at progress times shakeSpeed, so a speed of 4 runs
			// through curve time 0 to 4 over one fall.
			meshXRot = shakeAnimation.Evaluate(_t * shakeSpeed) * shakeAmount;
			
			// Rotate platform and Move platform
			_platformTransform.localEulerAngles = 
				new Vector3(_platformLocalEuler.x, _platformLocalEuler.y, _platformLocalEuler.z - platformZRot);
			_platformTransform.localPosition = 
				new Vector3(_platformLocalPosition.x - platformXPos, _platformLocalPosition.y - platformYPos, _platformLocalPosition.z);
			
			// Rotate platform mesh (To make it looks like shaking)
			_meshTransform.localEulerAngles = 
				new Vector3(_meshLocalEuler.x - meshXRot, _meshLocalEuler.y, _meshLocalEuler.z); 

			yield return null;
		}
	}

	private void Reset()
	{
		StopCoroutine("BeginFall");
		
		_platformTransform.localEulerAngles = _startEulerAngles;
		_platformTransform.localPosition = _startLocalPosition;
		
		// The mesh rotation is set to zero rather than restored to a captured start.
		_meshTransform.localEulerAngles = Vector3.zero;
	}
}
