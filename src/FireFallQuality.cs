using UnityEngine;

public class FireFallQuality : MonoBehaviour
{
	void Start ()
	{
        if (SystemInfo.processorCount == 1 && Screen.width < 800)
        {
            var particleSystem = GetComponent<ParticleSystem>();
            var fps = particleSystem.startSpeed;
            particleSystem.maxParticles = 10;
            particleSystem.startSize = 6f;
            particleSystem.startSpeed = fps * 1.2f;
        }
	}
}
