/*
 * On single-core devices with screens under 800 pixels wide, caps the particles at 5 and sets
 * start size 3.
 */
using UnityEngine;

public class FireBall_QualitySettings : MonoBehaviour
{
	void Awake ()
	{
        if (SystemInfo.processorCount == 1 && Screen.width < 800)
        {
            var particleSystem = GetComponent<ParticleSystem>();
            particleSystem.maxParticles = 5;
            particleSystem.startSize = 3f;
        }
	}
}
