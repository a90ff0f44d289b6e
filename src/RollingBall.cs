/*
 * Drives a physics boulder that stays frozen until a sibling RollingBallOnOffTrigger switches it
 * on. It is then pushed left and down, shows dust and plays a delayed rolling sound. Switching
 * off, leaving the camera's view or the player's death each stop it in a different way; on death
 * it gains friction and is pushed down for two seconds while the sound fades. GameManager's reset
 * returns it to its recorded start pose, frozen and silent, and cancels every running coroutine.
 */
using UnityEngine;
using System.Collections;

public class RollingBall : MonoBehaviour {

    public AudioClip rollSfx;
    public GameObject dustFX;

    public float startUpSpeed = 25f;
    public float timeOffset;

    private float _yForce = 1500f;
    private AudioSource _rollAudioSource;    

    private Vector3 _startPosition;
    private Vector3 _startUpEulerAngles;

    private GameObject _onOffTrigger;
    private RollingBallOnOffTrigger[] _rollingBallOnOffTrigger;

    private bool _isEnable;
    private GameObject _dustFX;
    private ParticleSystem _fx;
    private Vector3 _contactPoint;
   
    private void Awake()
    {       
        _startPosition = transform.position;
        _startUpEulerAngles = transform.eulerAngles;
        // Zero friction with Average combine lets the ball slide freely; PlayerIsDead raises
        // dynamic friction to 1 to slow it.
        collider.material.frictionCombine = PhysicMaterialCombine.Average;
        collider.material.dynamicFriction = 0f;
        collider.material.staticFriction = 0f;
        rigidbody.isKinematic = true;
        rigidbody.Sleep();     
        // Searches the parent's whole hierarchy; OnEnable uses entries 0 and 1, so at least two
        // triggers must exist there.
        _rollingBallOnOffTrigger = transform.parent.gameObject.GetComponentsInChildren<RollingBallOnOffTrigger>();

        _dustFX = Instantiate(dustFX) as GameObject;
        _dustFX.transform.parent = transform;
        _dustFX.transform.localPosition = Vector3.zero;
        // The dust effect is a child of the ball, with emission off until RollingBallEnable(true).
        _fx = _dustFX.GetComponentInChildren<ParticleSystem>();
        _fx.enableEmission = false;
    }

	private void OnEnable () 
    {
        DeathTrigger.OnPlayerIsDead += PlayerIsDead;
        GameManager.OnResetCharacter += Reset;

        for (int i = 0; i < 2; i++) //Trigger Event
        {
            _rollingBallOnOffTrigger[i].OnRollingBallEnable += RollingBallEnable;
        }
	}

	private void OnDisable ()
    {
        DeathTrigger.OnPlayerIsDead -= PlayerIsDead;
        GameManager.OnResetCharacter -= Reset;

        for (int i = 0; i < 2; i++) //Trigger Event
        {
            _rollingBallOnOffTrigger[i].OnRollingBallEnable -= RollingBallEnable;
        }
	}

    private void FixedUpdate()
    {
        if (_isEnable)
        {
            // Keeps the dust's world rotation at zero while the ball rolls, so it doesn't spin
            // with the ball.
            _dustFX.transform.eulerAngles = Vector3.zero;
        }
    }

    private IEnumerator ApplyForce(float duration)
    {
        float _t = 0f;
        while (_t < 1f)
        {
            // _t advances by deltaTime / duration, so the loop lasts about duration seconds and
            // applies a downward impulse of 100 at each fixed step.
            _t += Time.deltaTime * (1f / duration);
            Vector3 _forceVector = Vector3.up * -100; //Down
            rigidbody.AddForce(_forceVector, ForceMode.Impulse);
            yield return new WaitForFixedUpdate();
        }
    }

    private IEnumerator PlaySFX(float duration)
    {
        yield return new WaitForSeconds(duration);
        _rollAudioSource = new AudioSource();
        // Runs after the timeOffset delay, with the sound placed at this transform.
        _rollAudioSource = UnitySingleton<AudioManager>.Instance.PlaySFX3d(rollSfx, transform, 1f, false);     
    }

    private IEnumerator StopSFX(float duration)
    {
        float _t = 1f;
        while (_t > 0f)
        {
            // Volume falls linearly from 1 to 0; with duration 1.5 it is about 0.5 after 0.75
            // seconds, and the source is stopped afterwards.
            _t -= Time.deltaTime * (1f / duration);
            if (_rollAudioSource != null)
            {
                _rollAudioSource.volume = _t;
            }
            yield return null;
        }
        if (_rollAudioSource != null)
        {
            UnitySingleton<AudioManager>.Instance.StopSFX(_rollAudioSource);
        }     
    }

    #region EventCallbackHandle
    private void PlayerIsDead()
    {
        // Unlike switching off, death leaves the body dynamic, so the extra friction and
        // ApplyForce's downward pushes bring it to rest.
        collider.material.dynamicFriction = 1f;
        StartCoroutine(StopSFX(1.5f));
        _isEnable = false;
        StartCoroutine(ApplyForce(2f));
    }
    #endregion EventCallbackHandle

    private void Reset()
    {
        transform.position = _startPosition;
        transform.eulerAngles = _startUpEulerAngles; 
        collider.material.dynamicFriction = 0f;
        rigidbody.drag = 0f;
        rigidbody.isKinematic = true;
        rigidbody.Sleep();
        if (_fx.isPlaying)
        {
            _fx.enableEmission = false;
            _fx.Stop();
        }
        // Also cancels a pending PlaySFX, a running fade or ApplyForce, so none of them act after
        // the reset.
        StopAllCoroutines();
    }

    private void RollingBallEnable(bool isEnable)
    {
        _isEnable = isEnable;

        if (_isEnable)
        {
            rigidbody.isKinematic = false;
            rigidbody.WakeUp();
            // Play fx
            if (!_fx.isPlaying)
            {
                _fx.enableEmission = true;
                _fx.Play();
            }
            StartCoroutine(PlaySFX(timeOffset));
            // With startUpSpeed 25 the impulse is (-25, -1500, 0): a push to the left plus a
            // strong push downward.
            Vector3 _forceVector = Vector3.right * -(startUpSpeed) + Vector3.up * -(_yForce);
            rigidbody.AddForce(_forceVector, ForceMode.Impulse);
        }
        else
        {
            //Stop fx
            if (_fx.isPlaying)
            {
                _fx.enableEmission = false;
                _fx.Stop();
            }
            rigidbody.isKinematic = true;
            rigidbody.Sleep();
            // Stopping coroutines first cancels a PlaySFX still waiting on its delay before the
            // one-second fade starts.
            StopAllCoroutines();
            StartCoroutine(StopSFX(1f));
        }
    }
    /// <summary>
    /// Reacts only while rolling; going off screen puts the body to sleep and fades the sound but
    /// leaves the dust effect and kinematic flag unchanged.
    /// </summary>
    private void VisibleByCamera(bool isVisible)
    {
        if (_isEnable)
        {
            if (!isVisible)
            {
                _isEnable = false;
                rigidbody.Sleep();
                StartCoroutine(StopSFX(1f));
            }           
        }
    }
}
