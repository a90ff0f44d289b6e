/*
 * On single-core devices with screens under 800 pixels wide, allows 10 particles, sets size 6 and
 * raises start speed by 20 percent.
 */
using UnityEngine;

public class FireFallQuality : MonoBehaviour
{
	void Start ()
	{
        if (SystemInfo.processorCount == 1 && Screen.width < 800)
        {
            var particleSystem = GetComponent<ParticleSystem>();
            var startSpeed = particleSystem.startSpeed;
            particleSystem.maxParticles = 10;
            particleSystem.startSize = 6f;
            particleSystem.startSpeed = startSpeed * 1.2f;
        }
	}
}
