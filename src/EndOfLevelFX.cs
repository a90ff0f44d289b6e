/*
 * Places this group 18 units above the object named _EndOfLevelPlatform and spawns one confetti
 * prefab under each child. It fires them all when EndOfLevelJumpingPad raises its final jump
 * event, and a ParticleDestroyer is attached to each object it plays.
 */
using UnityEngine;

public class EndOfLevelFX : MonoBehaviour 
{
	public GameObject 		_confetti;

	private GameObject[]	_particleOBject;
	private ParticleSystem[]	_particleFX;

	private float			_yOffsetFromPlatform 		= 18.0f;

	private void Awake()
	{
		// GameObject.Find returns null when no object has this exact name, so the .transform
		// access then throws.
		transform.position 	= GameObject.Find("_EndOfLevelPlatform").transform.position + new Vector3(0.0f, _yOffsetFromPlatform, 0.0f);
		
		_particleOBject = new GameObject[transform.childCount];
		_particleFX		= new ParticleSystem[transform.childCount];

		Transform[] _allChilds		= transform.GetChildsByName();

		// Children come back sorted by name, so confetti i sits under the i-th child
		// alphabetically.
		for(int i = 0; i < transform.childCount; i++)
		{
			_particleOBject[i]					= Instantiate(_confetti) as GameObject;
			_particleOBject[i].transform.parent		= _allChilds[i];
			_particleOBject[i].transform.localPosition	= Vector3.zero;

			_particleFX[i]	= _particleOBject[i].GetComponent<ParticleSystem>();
		}
	}

	private void OnEnable()
	{
		EndOfLevelJumpingPad.OnFinalJump	+= PlayFX;
	}

	private void OnDisable()
	{
		EndOfLevelJumpingPad.OnFinalJump	-= PlayFX;
	}

	private void PlayFX()
	{
		for(int i = 0; i < _particleFX.Length; i++)
		{
			_particleFX[i].Play();

			_particleOBject[i].AddComponent<ParticleDestroyer>();
		}
	}
}
