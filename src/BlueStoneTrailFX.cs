/*
 * Flies this trail object toward the shared BlueStoneFxManager target for 0.75 seconds, then snaps
 * it back to the position recorded in Start. Each run first tilts X at random. Every frame after
 * that, it turns forward toward the target by up to 15 radians per second and moves 40 units per
 * second along that heading.
 */
using UnityEngine;
using System.Collections;

public class BlueStoneTrailFX : MonoBehaviour 
{
	private Transform 	_transform;
	private Vector3 	_startPosition;

	private float		_speed			= 40.0f;
	private float		_duration		= 0.75f;

	private void Awake()
	{
		_transform 		= transform;
	}

	public void MoveTrail()
	{
		StartCoroutine("MoveTrailFX");
	}
	
	private void Start()
	{
		_startPosition	= _transform.position;
	}
	
	private IEnumerator MoveTrailFX()
	{
		float	_t		= 0.0f;

		// This is the integer overload, so the tilt is a whole number of degrees from -60 to 59.
		float	_rndX	= Random.Range(-60, 60);
		Vector3 _newRot	= new Vector3(_rndX, _transform.eulerAngles.y, _transform.eulerAngles.z);
		_transform.eulerAngles = _newRot;

		while(_t < _duration)
		{			
			_t 	+= Time.deltaTime;
			float _step 	= Time.deltaTime * 15.0f;
			Vector3 _targetDir 	= BlueStoneFxManager.Instance.trailTarget - _transform.position;
			Vector3 _newDir		= Vector3.RotateTowards(_transform.forward, _targetDir, _step, 0.0f);
			_transform.rotation 	= Quaternion.LookRotation(_newDir);	
			
			_transform.Translate(Vector3.forward * Time.deltaTime * _speed);

			yield return null;
		}
		
		_transform.position 	= _startPosition;
	}
}
