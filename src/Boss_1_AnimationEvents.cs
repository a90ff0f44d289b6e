/*
 * Plays the boss's attack and anger sounds through AudioManager. Each returned source is kept, and
 * a new sound starts only while that source is null. Anger sounds stop starting once the
 * end-of-level trigger fires.
 */
using UnityEngine;

public class Boss_1_AnimationEvents : MonoBehaviour 
{
    public AudioClip _bossAttack;
    public AudioClip _bossAnger;

    AudioSource _attackSfxSource;
    AudioSource _angerSfxSource;

    bool _levelIsEnded;

    void OnEnable()
    {
        EndOfLevelTrigger.OnEndOfLevel += EndOfLevel;
    }
    
    void OnDisable()
    {
        EndOfLevelTrigger.OnEndOfLevel -= EndOfLevel;
    }
    
    void PlayAttackSFX()
    {
        // A value between 0.85 and 1 is picked on every call, but it is only used when a new sound
        // starts.
        float randomValue = Random.Range(0.85f, 1f);

        if(_attackSfxSource == null)
        {
            _attackSfxSource = UnitySingleton<AudioManager>.Instance.PlaySFX(_bossAttack, SoundType.SFX, 1, randomValue, true);
        }

    }

    void PlayAngerSFX()
    {
        if(!_levelIsEnded)
        {
            if (_angerSfxSource == null)
            {
                _angerSfxSource = UnitySingleton<AudioManager>.Instance.PlaySFX(_bossAnger, SoundType.SFX, 1, 1, true);
            }
        }
    }
    
    void EndOfLevel()
    {
        _levelIsEnded = true;
    }
}
