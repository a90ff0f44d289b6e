/*
 * Animates a walking mine leg about local Y and Z from two curves while visible, and freezes it
 * when DeathTrigger reports the player dead. The coroutine exits when either flag stops it.
 * GameManager's character reset clears _isDead and also _isVisible, so the animation resumes only
 * on the renderer's next OnBecameVisible call.
 */
using UnityEngine;
using System.Collections;

public class WalkingMineLegs : MonoBehaviour 
{
	public AnimationCurve 	_animationCurveY;
	public AnimationCurve 	_animationCurveZ;
	public float 			angleY;
	public float 			angleZ;
	public float			speed;
	public float			offset;

	private bool			_isVisible;

	private bool			_isDead		= false;

	private Transform 		_transform;

	private float			_startAngleY;
	private float			_startAngleZ;

	private void Awake()
	{
		_transform = transform;

		_startAngleY 	= _transform.localEulerAngles.y;
		_startAngleZ 	= _transform.localEulerAngles.z;
	}

	private void OnEnable ()
	{
		DeathTrigger.OnPlayerIsDead 	+= Dead;

		GameManager.OnResetCharacter 	+= Reset;
	}

	private void OnDisable()
	{
		DeathTrigger.OnPlayerIsDead 	-= Dead;

		GameManager.OnResetCharacter 	-= Reset;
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
		float _currentAngleY 	= angleY;
		float _currentAngleZ 	= angleZ;

		Vector3 _currentEulerAngle	= _transform.localEulerAngles;

		while(_isVisible && !_isDead)
		{
			_currentAngleY	= _animationCurveY.Evaluate((Time.time + offset) * speed) * angleY + _startAngleY;
			// Z is offset by -angleZ, so the leg swings between rest - angleZ (curve 0) and rest
			// (curve 1). Example: rest 0, angleZ 15 and curve 0.4 give 6 - 15 = -9 degrees.
			_currentAngleZ	= _animationCurveZ.Evaluate((Time.time + offset) * speed) * angleZ + (_startAngleZ - angleZ);

			_currentEulerAngle.y 		= _currentAngleY;
			_currentEulerAngle.z 		= _currentAngleZ;
			_transform.localEulerAngles = _currentEulerAngle;

			yield return null;
		}
	}

	private void Dead()
	{
		_isDead 	= true;

		_isVisible 	= false;

		StopCoroutine("Flapping");
	}

	private void Reset()
	{
		_isDead 	= false;

		_isVisible 	= false;

		StopCoroutine("Flapping");
	}
}
