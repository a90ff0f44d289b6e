/*
 * Keeps a fixed ring of particle effect instances parked at an off-screen point and reuses them in
 * turn. Each PlayVFX moves the next instance to the spawn position and plays it, and a character
 * reset parks them all again.
 */
using UnityEngine;

public class FXPool : MonoBehaviour 
{
	public GameObject 		fxSource;

	private int 			_fxId;
	public	int fxId
	{
		// Wraps the counter into the pool. With 5 instances, _fxId 7 selects slot 2, so the sixth
		// play reuses the first instance.
		get{return _fxId % totalParticleCount;}
		set{_fxId = value;}
	}

	private GameObject[]	_fxObject;

	private ParticleSystem[]	_particle;

	public int 				totalParticleCount = 5;

	private Vector3			_safePoint	= new Vector3(-100.0f, -100.0f, 0.0f);

	private void Awake()
	{
		_fxObject 			= new GameObject[totalParticleCount];
		_particle 			= new ParticleSystem[totalParticleCount];

		for(int i = 0; i < totalParticleCount; i++)
		{
			_fxObject[i] 					= Instantiate(fxSource) as GameObject;
			_fxObject[i].transform.position	= _safePoint;
			_fxObject[i].transform.parent	= transform.parent;
			_particle[i]					= _fxObject[i].GetComponentInChildren<ParticleSystem>();
		}
	}

	private void OnEnable ()
	{
		GameManager.OnResetCharacter 		+= Reset;
	}

	private void OnDisable()
	{
		GameManager.OnResetCharacter 		-= Reset;
	}

	private void Reset()
	{
		for(int i = 0; i < totalParticleCount; i++)
		{
			_fxObject[i].transform.position 	= _safePoint;
		}
	}

	public void PlayVFX(Vector3 spawnPosition)
	{
		_fxObject[fxId].transform.position 	= spawnPosition;

		_particle[fxId].Play();

		fxId++;
	}
}
