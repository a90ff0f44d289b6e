/*
 * Sets this object's particle playback speed once at Start, from the inspector value.
 */
using UnityEngine;

public class IntroSceneParticlePlaybackSpeed : MonoBehaviour 
{
	public float speed;

	private void Start()
	{
		gameObject.GetComponent<ParticleSystem>().playbackSpeed = speed;
	}
}
