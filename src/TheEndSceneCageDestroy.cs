/*
 * Plays this object's particle system when TheEndAnimationEvents raises its destroy-effect event;
 * it listens only while enabled.
 */
using UnityEngine;

public class TheEndSceneCageDestroy : MonoBehaviour 
{
	private ParticleSystem _particle;

	private void Awake()
	{
		_particle	= GetComponent<ParticleSystem>();
	}

	private void OnEnable()
	{
		TheEndAnimationEvents.OnDestroyFX	+= DestroyFX;
	}

	private void OnDisable()
	{
		TheEndAnimationEvents.OnDestroyFX	-= DestroyFX;
	}

	private void DestroyFX()
	{
		_particle.Play();
	}
}
