/*
 * Marks a water surface: a trigger with canSwim set is an entry and one without is an exit. When
 * the player enters, each raises OnSwimMode with its own value, plays a splash, pauses or resumes
 * music, and starts or stops a looping under-water sound. Every instance shares that sound through
 * the static CurrentSource event, so an exit trigger can stop the source an entry trigger created.
 * Audio is touched only if music or SFX were enabled in AudioManager at Start.
 */
using UnityEngine;

public class SwimModeTrigger : MonoBehaviour {

    public static event System.Action<bool> OnSwimMode;
    public static event System.Action<AudioSource> CurrentSource;

    public bool canSwim;
    public AudioClip splashStart;
    public AudioClip splashEnd;
    public AudioClip underWaterFX;

    private bool _canUseSpashSfx;
    private AudioSource _underWaterSource;
    private AudioClip _sfx;

    private bool _enableMusicByDefault;
    private bool _enableSfxByDefault;


    private void Awake()
    {       
        // Entry triggers play splashStart and exit triggers splashEnd; later assignments in this
        // class give each kind the same clip.
        _sfx = canSwim ? splashStart : splashEnd; 
    }

    private void OnEnable()
    {        
        // Every enabled instance subscribes, so raising CurrentSource updates _underWaterSource on
        // all of them.
        CurrentSource += CurrentAudioSource;
        GameManager.OnResetCharacter += Reset;
    }

    private void OnDisable()
    {
        CurrentSource -= CurrentAudioSource;
        GameManager.OnResetCharacter -= Reset;
    }

    private void Start()
    {
        // Read once; a later change to these AudioManager settings is not seen by this trigger.
        _enableMusicByDefault = UnitySingleton<AudioManager>.Instance.enableMusic;
        _enableSfxByDefault = UnitySingleton<AudioManager>.Instance.enableSFX;
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            if (OnSwimMode != null)
            {
                OnSwimMode(canSwim);
            }

            if (_enableSfxByDefault)
            {
                UnitySingleton<AudioManager>.Instance.PlaySFX(_sfx, SoundType.SFX, 1f, 1f, true);
            }
            
            #region  Handle Audio
            if (canSwim)
            {
                _sfx = splashStart;
                if (_enableMusicByDefault)
                {
                    UnitySingleton<AudioManager>.Instance.PauseMusic();
                }

                // The looping source is created only while this instance's reference is null; with
                // SFX off it stays null.
                if (_underWaterSource == null && _enableSfxByDefault)
                {
                    _underWaterSource = UnitySingleton<AudioManager>.Instance.PlaySFX(underWaterFX, SoundType.SFX, 1f, 1f, false);
                    _underWaterSource.loop = true;           
                }
                
                if (CurrentSource != null)
                {
                    // Shares the source with every other SwimModeTrigger, including exit triggers
                    // that never create one.
                    CurrentSource(_underWaterSource);
                }
            }
            else
            {
                _sfx = splashEnd;         
                if (_enableMusicByDefault)
                {
                    UnitySingleton<AudioManager>.Instance.UnPauseMusic();
                }
                if (_enableSfxByDefault && _underWaterSource != null)
                {
                    UnitySingleton<AudioManager>.Instance.StopSFX(_underWaterSource);
                }
            }
            #endregion Handle Audio
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Player") && canSwim)
        {
            // Leaving an entry trigger above its origin counts as getting out of the water;
            // leaving below it changes nothing.
            if (col.transform.position.y > transform.position.y)
            {
                if (OnSwimMode != null)
                {
                    OnSwimMode(false);
                }
                _sfx = splashStart;
                if (_enableMusicByDefault)
                {
                    UnitySingleton<AudioManager>.Instance.UnPauseMusic();
                }
                if (_enableSfxByDefault && _underWaterSource != null)
                {
                    UnitySingleton<AudioManager>.Instance.StopSFX(_underWaterSource);
                }
            }
        }       
    }

    private void CurrentAudioSource(AudioSource source)
    {
        _underWaterSource = source;
    }

    /// <summary>
    /// On reset the music resumes and the under-water loop stops, wherever the player is.
    /// </summary>
    private void Reset()
    {        
        if (_enableMusicByDefault)
        {
            UnitySingleton<AudioManager>.Instance.UnPauseMusic();
        }
        if (_enableSfxByDefault && _underWaterSource != null)
        {
            UnitySingleton<AudioManager>.Instance.StopSFX(_underWaterSource);
        }
    }

}
