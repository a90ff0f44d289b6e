/*
 * Destroys its game object in the first LateUpdate after the particle system on it has no live
 * particles.
 */
using UnityEngine;

public class ParticleDestroyer : MonoBehaviour
{
    #region UnityMethods
    private ParticleSystem particle;

    void Start()
    {
        particle = gameObject.GetComponent<ParticleSystem>();
    }

    void LateUpdate()
    {
        if (!particle.IsAlive())
        {
            Destroy(gameObject);
        }
    }
    #endregion
}
