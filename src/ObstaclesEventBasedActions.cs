/*
 * Plays sound and visual effects for an obstacle when its FreeMove or FreeRotation components
 * report a hit, a player entry or an animation reset, and when its DeathTrigger reports the player
 * dead. Depending on the flags, a hit can hide the meshes and colliders under _Transform and the
 * particle renderer. A character reset or an animation reset shows them again. Effects come either
 * from a FXPool or from instantiating vfx.
 */
using UnityEngine;

/// <summary>
/// Simple script to attach to any prefab for triggering FX when it hits the player.
/// </summary>
public class ObstaclesEventBasedActions : MonoBehaviour
{
    public float sfxVolume = 1f;
    
    // Visual FX
    public bool useVisualFX;
    /// <summary>
    /// Played at vfxPoint both for hits and for player entry.
    /// </summary>
    public AudioClip clip;
    public GameObject vfx;
    public Transform vfxPoint;
    
    // Sound FX
    public bool useSoundFX;
    
    // Sound FX on enter
    public bool useEnterSoundFX;
    /// <summary>
    /// When set, PlayerEnter is subscribed to each mover's OnPlayerEnter.
    /// </summary>
    public bool receiveEnterEvent;

    // Destroy objects parts
    public bool destroyObject;
    public bool destroyParticle;
    
    /// <summary>
    /// When set, PlayVFX plays through _fxPool instead of instantiating vfx.
    /// </summary>
    public bool usePoolIfExist;

    // Link with FreeMove and FreeRotation script to call the HitActions.
    private FreeMove[] _freeMoves;
    private FreeRotation[] _freeRotations;
    
    // Links with obstacle needed
    private DeathTrigger _deathTrigger;
    private ParticleSystem _particle;
    private Transform _mainTransform;
    private MeshRenderer[] _mr;
    private Collider[] _collider;
    
    // FXPool
    private FXPool _fxPool;

    /// <summary>
    /// Dead sets this to false after playing the hit actions. The next HitActions call, whatever
    /// raised it, then plays nothing and sets it back to true.
    /// </summary>
    private bool _doFX = true;
    
    private void Awake()
    {
        // The mover arrays are fetched only when some effect is on. OnEnable and OnDisable iterate
        // them under the same condition.
        if (useVisualFX || useSoundFX || useEnterSoundFX)
        {
            _freeMoves = GetComponents<FreeMove>();
            _freeRotations = GetComponents<FreeRotation>();
        }

        _deathTrigger = GetComponentInChildren<DeathTrigger>();

        if (destroyParticle)
        {
            _particle = gameObject.GetComponentInChildren<ParticleSystem>();
        }
        
        // The meshes and colliders found under _Transform are the parts that Activator hides and
        // shows.
        _mainTransform = transform.FindChild("_Transform");
        _mr = _mainTransform.gameObject.GetComponentsInChildren<MeshRenderer>();
        _collider = _mainTransform.gameObject.GetComponentsInChildren<Collider>();

        if (usePoolIfExist)
        {
            var parent = transform.parent;

            // Looks for the pool on the parent first, then anywhere under the grandparent.
            if (parent.GetComponent<FXPool>() == null)
            {
                _fxPool = parent.parent.gameObject.GetComponentInChildren<FXPool>();   
            }
            else
            {
                _fxPool = parent.GetComponent<FXPool>();
            }
        }
    }

    private void OnEnable()
    {
        GameManager.OnResetCharacter += Reset;
        _deathTrigger.OnPlayerIsDeadPrivate += Dead;
        
        if (useVisualFX || useSoundFX || useEnterSoundFX)
        {
            foreach (FreeMove fm in _freeMoves)
            {
                fm.OnHitObject += HitActions;
                fm.OnResetAnimation += ResetAnimation;

                // Using FreeMove script (Stone Crusher)
                if (receiveEnterEvent)
                {
                    fm.OnPlayerEnter += PlayerEnter;
                }
            }

            foreach (FreeRotation fr in _freeRotations)
            {
                fr.OnHitObject += HitActions;
                fr.OnResetAnimation += ResetAnimation;

                // Using FreeRotation script (Rotator)
                if (receiveEnterEvent)
                {
                    fr.OnPlayerEnter += PlayerEnter;
                }
            }
        }
    }

    private void OnDisable()
    {
        GameManager.OnResetCharacter -= Reset;
        _deathTrigger.OnPlayerIsDeadPrivate -= Dead;
        
        if (useVisualFX || useSoundFX || useEnterSoundFX)
        {
            foreach (FreeMove fm in _freeMoves)
            {
                fm.OnHitObject -= HitActions;
                fm.OnResetAnimation -= ResetAnimation;

                // Using FreeMove script (Stone Crusher)
                if (receiveEnterEvent)
                {
                    fm.OnPlayerEnter -= PlayerEnter;
                }
            }

            foreach (FreeRotation fr in _freeRotations)
            {
                fr.OnHitObject -= HitActions;
                fr.OnResetAnimation -= ResetAnimation;

                // Using FreeRotation script (Rotator)
                if (receiveEnterEvent)
                {
                    fr.OnPlayerEnter -= PlayerEnter;
                }
            }
        }
    }

    private void PlaySFX()
    {
        UnitySingleton<AudioManager>.Instance.PlaySFX3d(clip, vfxPoint, sfxVolume, true);
    }

    /// <summary>
    /// Plays the VFX.
    /// </summary>
    public virtual void PlayVFX()
    {
        // Use Object Pool.
        if (usePoolIfExist)
        {
            _fxPool.PlayVFX(vfxPoint.position);
        }
        else
        {
            Instantiate(vfx, vfxPoint.position, Quaternion.identity);
        }
        
        // Specific
        // Destroy object if obstacle is StoneCrusher.
        if (destroyObject)
        {
            Activator(false);
        }

        if (destroyParticle)
        {
            _particle.renderer.enabled = false;
        }
    }

    /// <summary>
    /// Activator function that enable/desable the object.
    /// </summary>
    /// <param name="state"> Enable/Desable.</param>
    public void Activator(bool state)
    {
        // Switches renderers and colliders together, so a hidden obstacle also stops colliding.
        foreach (MeshRenderer m in _mr)
        {
            m.enabled = state;
        }

        foreach (Collider c in _collider)
        {
            c.enabled = state;
        }
    }
    
    /// <summary>
    /// Do Actions:
    /// Sound and FX.
    /// </summary>
    private void HitActions()
    {
        if (_doFX)
        {
            if (useSoundFX)
            {
            	PlaySFX();
            }
            
            if (useVisualFX)
            {
                PlayVFX();
            }
        }
        else if (!_doFX)
        {
            // Consumes the skip that Dead set, so this hit event produces no effects.
            _doFX = true;
        }
    }
    
    /// <summary>
    /// Do Actions:
    /// Sound, FX when player enters.
    /// </summary>
    private void PlayerEnter()
    {
        if (useEnterSoundFX)
        {
            PlaySFX();
        }
    }

    void Reset()
    {
        Activator(true);
    }

    /// <summary>
    /// Resets the animation.
    /// Activates the FX again.
    /// </summary>   
    void ResetAnimation()
    {
        // Unlike Reset, this also turns the particle renderer back on.
        Activator(true);
        
        if (destroyParticle)
        {
            _particle.renderer.enabled = true;
        }
    }
    
    void Dead()
    {
        if (destroyObject)
        {
            Activator(false);
        }
        
        HitActions();
        
        // Set after HitActions, so the death itself still plays its effects.
        _doFX = false;
    }
}
