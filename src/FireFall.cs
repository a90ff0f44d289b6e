/*
 * Runs a repeating fire-fall hazard while the _CheckDistance signal says the player is near.
 * PlayerTrigger starts one cycle: TimeOffset, then EnableFireFall (trigger on, particles, looping
 * sound, trigger growing upward), then DisableFireFall, each starting the next as a coroutine. The
 * loop ends when EnableFireFall finds the player gone and clears _isCycling. A character reset
 * stops every coroutine, the sound and the effect.
 */
using UnityEngine;
using System.Collections;

public class FireFall : MonoBehaviour
{
	public float particleSpeed = 50f;
	public float triggerHeightMult = 1f;
	
	public float enableDuration = 1f;
	public float disableDuration = 1.5f;
	
	public ParticleSystem fireFallFX;
	public BoxCollider trigger;
	
	public float timeOffset;
	
	public AudioClip sfx;
		
	private CheckDistance _checkDistance;
	
	private bool _isPlayerNear;
	private bool _isCycling;
	
	private Vector3 _triggerLocalScale;
    
    private AudioSource _source;

	void Awake()
    {
        // A _CheckDistance under the parent takes priority, and this object's own one is then
        // destroyed.
        if (transform.parent != null 
        && transform.parent.FindChild("_CheckDistance"))
        {
            _checkDistance = transform.parent.FindChild("_CheckDistance").gameObject.GetComponent<CheckDistance>();
            Destroy(transform.FindChild("_CheckDistance").gameObject);
        }
        else
        {
            _checkDistance = transform.FindChild("_CheckDistance").gameObject.GetComponent<CheckDistance>();
        }
	    
	    fireFallFX.startSpeed = particleSpeed;
	    // Lifetime is set so particles cover the trigger's height: size.y 10, multiplier 1 and
	    // speed 50 give 0.2 s.
	    fireFallFX.startLifetime = (trigger.size.y * triggerHeightMult) / particleSpeed;
	    
	    fireFallFX.Stop();
	    trigger.enabled = false;
	    
	    // Saves the trigger scale with Y set to triggerHeightMult. Reset restores this full-height
	    // scale, and ScaleTrigger uses it as its base.
	    SetTriggerAttributes();
	}

    void OnEnable()
    {
        _checkDistance.OnPlayerTrigger += PlayerTrigger;
        GameManager.OnResetCharacter += Reset;
    }
    
    void OnDisable()
    {
        _checkDistance.OnPlayerTrigger -= PlayerTrigger;
        GameManager.OnResetCharacter -= Reset;
        // Cleared so a trigger after re-enabling can start a new cycle.
        _isCycling = false;
    }
    
    public void SetTriggerAttributes()
    {
        _triggerLocalScale = trigger.transform.localScale;
        _triggerLocalScale.y = triggerHeightMult;
        trigger.transform.localScale = _triggerLocalScale;
    }


    private void PlayerTrigger(bool isPlayerNear)
    {
       _isPlayerNear = isPlayerNear;
        // One enable/disable cycle at a time: a running cycle goes on while the player is near.
        if (!_isCycling)
        {
            _isCycling = true;
            StartCoroutine(TimeOffset(timeOffset));
        }
    }
	
	/// <summary>
	/// Time offset between activations.
	/// </summary>
    private IEnumerator TimeOffset(float time)
    {
        if (timeOffset > 0)
        {
            yield return new WaitForSeconds(time);
        }
        
        StartCoroutine(EnableFireFall(enableDuration));
    }
    
    private IEnumerator EnableFireFall(float duration)
    {
        // The near flag is read only when an enabled phase begins. A phase that has already
        // started runs its full duration even if the player leaves.
        if (_isPlayerNear)
        {
            trigger.enabled = true;
            fireFallFX.Play();
            // The source is kept so DisableFireFall and Reset can stop the looping sound.
            _source = UnitySingleton<AudioManager>.Instance.PlaySFX(sfx, SoundType.SFX, 1f, 1f, false);
            _source.loop = true;
            
            StartCoroutine(ScaleTrigger());
            
            yield return new WaitForSeconds(duration);
            
            StartCoroutine(DisableFireFall(disableDuration));
        }
        else
        {
            // Ends the loop. The next PlayerTrigger call starts a fresh cycle, including the time
            // offset.
            _isCycling = false;
        }
    }
    
    private IEnumerator DisableFireFall(float duration)
    {
        trigger.enabled = false;
        fireFallFX.Stop();
        
        if (_source != null)
        {
            UnitySingleton<AudioManager>.Instance.StopSFX(_source);
        }

        yield return new WaitForSeconds(duration);

        StartCoroutine(EnableFireFall(enableDuration));
    }
    
    private void Reset()
    {
        _isPlayerNear = false;
	    fireFallFX.Stop();
    	trigger.enabled = false;
	    trigger.transform.localScale = _triggerLocalScale;
        if (_source != null)
        {
            UnitySingleton<AudioManager>.Instance.StopSFX(_source);
        }
	    StopAllCoroutines();
        _isCycling = false;
    }

    /// <summary>
    /// Grows the trigger's Y scale from 0 at 2 units per second until it reaches triggerHeightMult.
    /// With a multiplier of 1 this takes about 0.5 s, and the last frame can overshoot slightly.
    /// </summary>
    private IEnumerator ScaleTrigger()
    {
        float _t = 0f;
        const float _speed = 2f;
        var _newScale = _triggerLocalScale;
        _newScale.y = 0f;

        while(_t < triggerHeightMult)
        {
            _t += Time.deltaTime * _speed;
            _newScale.y = _t;
            trigger.transform.localScale = _newScale;     
            yield return null;
        }
    }
}
