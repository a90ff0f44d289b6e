/*
 * Swings this leg about its local Z axis while its renderer is visible. The angle is an
 * AnimationCurve sampled at (Time.time + offset) * speed, scaled by angle and added to the rest
 * angle from Awake. Example: a curve value of 0.5 with angle 20 and rest 10 gives 20 degrees.
 * Different offsets put legs that share one curve out of step.
 */
using UnityEngine;
using System.Collections;

public class SpiderLegs : MonoBehaviour 
{
	public AnimationCurve 	_animationCurve;
	public float 			angle;
	public float			speed;
	public float			offset;

	private bool			_isVisible;

	private Transform 		_transform;

	private float			_startAngle;

	private void Awake()
	{
		_transform = transform;

		_startAngle 	= _transform.localEulerAngles.z;
	}

	private void OnBecameVisible ()
	{
		_isVisible 		= true;
		StartCoroutine("Flapping");
	}

	private void OnBecameInvisible()
	{
		_isVisible 		= false;
		StopCoroutine("Flapping");
	}

	private IEnumerator Flapping()
	{
		float _currentAngle 	= angle;

		Vector3 _currentEulerAngle	= _transform.localEulerAngles;

		while(_isVisible)
		{
			_currentAngle	= _animationCurve.Evaluate((Time.time + offset) * speed) * angle + _startAngle;
			_currentEulerAngle.z 		= _currentAngle;
			_transform.localEulerAngles = _currentEulerAngle;

			yield return null;
		}
	}
}
