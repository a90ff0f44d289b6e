/*
 * Steers this trail toward MedallionFxManager's target for 0.75 seconds, turning up to 15 radians
 * per second and moving 40 units per second, then snaps it back to its Start position. Unlike the
 * blue stone trail, it keeps its current heading instead of first tilting at random.
 */
using UnityEngine;
using System.Collections;

public class MedallionTrailFX : MonoBehaviour 
{
	private Transform 	_transform;
	private Vector3 	_startPosition;

	private float		_speed		= 40.0f;
	private float		_duration	= 0.75f;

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
		
		while(_t < _duration)
		{			
			_t 	+= Time.deltaTime;
			float _step 	= Time.deltaTime * 15.0f;
			Vector3 _targetDir 	= MedallionFxManager.Instance.trailTarget - _transform.position;
			Vector3 _newDir		= Vector3.RotateTowards(_transform.forward, _targetDir, _step, 0.0f);
			_transform.rotation 	= Quaternion.LookRotation(_newDir);	
			
			_transform.Translate(Vector3.forward * Time.deltaTime * _speed);

			yield return null;
		}
		
		_transform.position 	= _startPosition;
	}
}
