/*
 * Plays this object's particle system on every blue stone collection event and ignores the
 * triple-collect flag; it listens only while enabled.
 */
using UnityEngine;

public class BlueStoneCollectGuiFX : MonoBehaviour 
{
	private ParticleSystem _particle;
	
	private void Awake()
	{
		_particle	= GetComponent<ParticleSystem>();
	}
	
	private void OnEnable ()
	{
		BlueStoneCollect.OnCollectedBlueStone 	+= PlayFX;
	}
	
	private void OnDisable()
	{
		BlueStoneCollect.OnCollectedBlueStone 	-= PlayFX;
	}
	
	private void PlayFX(bool tripleCollect)
	{	
			_particle.Play();		
	}
}
