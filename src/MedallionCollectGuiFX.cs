/*
 * Plays this object's particle system each time a medallion is collected; it subscribes only while
 * the component is enabled.
 */
using UnityEngine;

public class MedallionCollectGuiFX : MonoBehaviour 
{
	private ParticleSystem _particle;

	private void Awake()
	{
		_particle	= GetComponent<ParticleSystem>();
	}

	private void OnEnable ()
	{
		MedallionCollect.OnCollectedMedallion 	+= PlayFX;
	}

	private void OnDisable()
	{
		MedallionCollect.OnCollectedMedallion 	-= PlayFX;
	}

	private void PlayFX()
	{	
			_particle.Play();		
	}
}
