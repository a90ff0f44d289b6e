/*
 * Switches a particle effect on and off with the player-proximity signal from the _CheckDistance
 * object three levels up, and switches it off on a character reset. Awake leaves it stopped, with
 * emission and renderer off, so nothing shows until the first true signal. The OnEnable/OnDisable
 * pair keeps both subscriptions in step with the enabled state.
 */
using UnityEngine;

public class FireBallParticleEnabler : MonoBehaviour
{
    private CheckDistance _checkDistance;
    private ParticleSystem _particle;
    
    void Awake()
    {
        _checkDistance = transform.parent.parent.parent.FindChild("_CheckDistance").GetComponent<CheckDistance>();
        
        _particle = GetComponent<ParticleSystem>();
        _particle.Stop();
        _particle.enableEmission = false;
        _particle.renderer.enabled = false;
    }

    void OnEnable()
    {
        _checkDistance.OnPlayerTrigger += PlayerEnter;
        GameManager.OnResetCharacter += Reset;
    }
    
    void OnDisable()
    {
        _checkDistance.OnPlayerTrigger -= PlayerEnter;
        GameManager.OnResetCharacter -= Reset;
    }
    
    /// <summary>
    /// True plays and false stops, and emission and renderer follow the same flag.
    /// </summary>
    private void PlayerEnter(bool isEnable)
    {
        if (isEnable)
        {
            _particle.Play();
        }
        else
        {
            _particle.Stop();
        }
        
        _particle.enableEmission = isEnable;
        _particle.renderer.enabled = isEnable;
    }
    
    private void Reset()
    {
        _particle.Stop();
        _particle.enableEmission = false;
        _particle.renderer.enabled = false;
    }
}
