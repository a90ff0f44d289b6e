/*
 * Kills the player on contact. The first live player to enter raises a global death event,
 * optionally an instance event, then the handler chosen by deathType, and plays the matching
 * sound. Awake loads that sound from Resources and OnEnable binds the matching handler into
 * _deathTypeDelegate, so Dead relies on both having run. _isPlayerDead stops the trigger firing
 * again until GameManager's reset clears it one frame later.
 */
using UnityEngine;
using System.Collections;

public class DeathTrigger : MonoBehaviour {
    public enum DeathType
    {
        Normal,
        FallDown,
        DieByFire,
        FallInLava
    }

    private delegate void DeathTypeDelegate(); //Delegate
    /// <summary>
    /// Holds one of Normal, FallDown, DieByFire or FallInLava, added in OnEnable and removed in
    /// OnDisable by the same switch, so enabling twice doesn't stack handlers.
    /// </summary>
    private DeathTypeDelegate _deathTypeDelegate;

    public static event System.Action OnPlayerIsDead;
    /// <summary>
    /// Carries the horizontal and vertical speeds for the player's last movement; only Normal and
    /// DieByFire raise it.
    /// </summary>
    public static event System.Action<float, float> PlayerFinalMovement;
    public static event System.Action OnNormalDeath;
    public static event System.Action OnFallDown;
    public static event System.Action OnFallInLava;
    public static event System.Action OnDieByFire;

    /// <summary>
    /// Per-instance event raised only when risePrivateEvent is set, so only objects subscribed to
    /// this particular trigger react.
    /// </summary>
    public event System.Action OnPlayerIsDeadPrivate;

    public DeathType deathType;
    public float finalXSpeed;
    public float finalYSpeed;
    public bool risePrivateEvent;

    private bool _isPlayerDead;
    private AudioClip _deathSFX;
    private float _dieByFireFinalXSpeed = 5f;
    /// <summary>
    /// Fixed speeds used by DieByFire in place of the inspector's finalXSpeed and finalYSpeed.
    /// </summary>
    private float _dieByFireFinalYSpeed = 3f;

	private void Awake ()
    {
        switch (deathType)
        {
            case DeathType.Normal:
                _deathSFX = Resources.Load("SFX/punch") as AudioClip;
                break;
            case DeathType.FallDown:
                _deathSFX = Resources.Load("SFX/fallDown") as AudioClip;
                break;
            case DeathType.FallInLava:
                _deathSFX = Resources.Load("SFX/dieLava") as AudioClip;
                break;
            case DeathType.DieByFire:
                _deathSFX = Resources.Load("SFX/dieFire") as AudioClip;
                break;
        }        
	}

    private void OnEnable()
    {
        GameManager.OnResetCharacter += Reset;
        switch (deathType)
        {
            case DeathType.Normal:
                _deathTypeDelegate += Normal;
                break;
            case DeathType.FallDown:
                _deathTypeDelegate += FallDown;
                break;
            case DeathType.DieByFire:
                _deathTypeDelegate += DieByFire;
                break;
            case DeathType.FallInLava:
                _deathTypeDelegate += FallInLava;
                break;
        }
    }

    private void OnDisable()
    {
        GameManager.OnResetCharacter -= Reset;
        switch (deathType)
        {
            case DeathType.Normal:
                _deathTypeDelegate -= Normal;
                break;
            case DeathType.FallDown:
                _deathTypeDelegate -= FallDown;
                break;
            case DeathType.DieByFire:
                _deathTypeDelegate -= DieByFire;
                break;
            case DeathType.FallInLava:
                _deathTypeDelegate -= FallInLava;
                break;
        }
    }

	private void OnTriggerEnter (Collider col) 
    {
        Dead(col.gameObject);
    }	
	
    private void OnCollisionEnter (Collision col)
    {
    }

    private void Dead(GameObject player)
    {
        if (!_isPlayerDead)
        {
            if (player.CompareTag("Player"))
            {
                // A player already flagged dead in PlayerState is ignored, so touching a second
                // trigger while dying doesn't fire the events again.
                if (!player.GetComponent<PlayerState>().isDead)
                {
                    _isPlayerDead = true;
                    if (OnPlayerIsDead != null)
                    {
                        OnPlayerIsDead();
                    }

                    if (risePrivateEvent)
                    {
                        if (OnPlayerIsDeadPrivate != null)
                        {
                            OnPlayerIsDeadPrivate(); //Trigger RollingBall
                        }
                    }

                    // Runs after OnPlayerIsDead, so its listeners learn of the death before the
                    // type-specific event fires.
                    _deathTypeDelegate();
                    UnitySingleton<AudioManager>.Instance.PlaySFX(_deathSFX, SoundType.SFX, 1f, 1f, true);
                }
            }
        }
    }

    private void Reset()
    {
       // Started by name string; the flag is cleared on the next frame instead of during the reset
       // callback itself.
       StartCoroutine("ResetState");
    }
    private IEnumerator ResetState()
    {
        yield return null;
        _isPlayerDead = false;
    }

    #region DeathType
    private void Normal()
    {
        if (OnNormalDeath != null)
        {
            OnNormalDeath();
        }

        if (PlayerFinalMovement != null)
        {
            // Normal death sends the inspector speeds; for example, finalXSpeed 2 and finalYSpeed
            // 8 reach listeners as (2, 8).
            PlayerFinalMovement(finalXSpeed, finalYSpeed);
        }      
    }
    private void FallDown()
    {
        // FallDown and FallInLava raise only their own event and send no final movement.
        if (OnFallDown != null)
        {
            OnFallDown();
        }
    }
    private void FallInLava()
    {
        if (OnFallInLava != null)
        {
            OnFallInLava();
        }
    }
    private void DieByFire()
    {
        if (OnDieByFire != null)
        {
            OnDieByFire();
        }
        if (PlayerFinalMovement != null)
        {
            PlayerFinalMovement(_dieByFireFinalXSpeed, _dieByFireFinalYSpeed);
        }
    }
    #endregion
}
