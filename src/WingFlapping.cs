/*
 * Flaps a wing about local Z while its renderer is visible, using curve(Time.time * speed) * angle
 * added to the rest Z angle from Awake. isVisible is public, and TargetLock reads it to decide
 * when its spin stops, so it also serves as a visibility flag for that class.
 */
using UnityEngine;
using System.Collections;

public class WingFlapping : MonoBehaviour 
{
	public AnimationCurve 	_animationCurve;
	public float 			angle;
	public float			speed;
	public bool				isVisible;

	private Transform 		_transform;

	private float			_startAngle;

	private void Awake()
	{
		_transform = transform;

		_startAngle 	= _transform.localEulerAngles.z;
	}

	private void OnBecameVisible ()
	{
		isVisible 		= true;
		StartCoroutine("Flapping");
	}

	private void OnBecameInvisible()
	{
		isVisible 		= false;
		StopCoroutine("Flapping");
	}

	private IEnumerator Flapping()
	{
		float _currentAngle 	= angle;

		Vector3 _currentEulerAngle	= _transform.localEulerAngles;

		while(isVisible)
		{
			_currentAngle	= _animationCurve.Evaluate(Time.time * speed) * angle + _startAngle;
			_currentEulerAngle.z 		= _currentAngle;
			_transform.localEulerAngles = _currentEulerAngle;

			yield return null;
		}
	}
}
