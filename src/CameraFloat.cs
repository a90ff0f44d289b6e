/*
 * On the end-of-level event, waits one second, then moves this object's local x and y in a circle
 * around its parent's origin; the radius grows from 0 to about 1 over 3.5 s, and local z is kept.
 */
using UnityEngine;
using System.Collections;

public class CameraFloat : MonoBehaviour
{
	Transform _transform;

	bool _canFloat;
	
	float _yPos;
	float _xPos;
	float _floatMult;
	float _time;
	float _waitTime = 1f;

	void Awake()
	{
		_transform = transform;
	}

	void OnEnable()
	{
		EndOfLevelTrigger.OnEndOfLevel += FloatCam;
	}

	void OnDisable()
	{
		EndOfLevelTrigger.OnEndOfLevel -= FloatCam;
	}

	void FloatCam()
	{
		_canFloat = true;
		_time = Time.time;
		StartCoroutine("FloatCamera");
		StartCoroutine(FloatMult(3.5f));
	}

	IEnumerator FloatCamera()
	{
		yield return new WaitForSeconds(_waitTime);
		while (_canFloat)
		{
			// The angle advances 0.5 rad per second from the event time, so one full loop takes
			// about 12.6 s.
			_yPos = Mathf.Sin((Time.time - _time) / 2) * _floatMult;
			_xPos = Mathf.Cos((Time.time - _time) / 2) * _floatMult;
			_transform.localPosition = new Vector3(_xPos, _yPos, _transform.localPosition.z);
			yield return null;
		}
	}

	IEnumerator FloatMult(float duration)
	{
		float _t = 0;

		yield return new WaitForSeconds(_waitTime); 

		while (_t < 1)
		{
			_t += Time.deltaTime * (1 / duration);
			_floatMult = _t;
			yield return null;
		}
	}
}
