/*
 * Plays the ParticleSystem on this same object whenever PlayCollectFX is called.
 */
using UnityEngine;

public class BlueStoneCollectFX : MonoBehaviour 
{
	private ParticleSystem _particle;

	private void Awake()
	{
		_particle	= GetComponent<ParticleSystem>();
	}
	
	public void PlayCollectFX()
	{
		_particle.Play();
	}
}
