/*
 * Drops a row of spike meshes into place when the TrapStarter under the grandparent reports the
 * player. Awake records each MeshRenderer child's local position, and Start lifts each one by
 * _moveThreshold along its up axis. PlayerEnter then starts one staggered MoveUp coroutine per
 * mesh and enables the box trigger. A character reset stops the movement, returns the meshes to
 * the lifted pose and disables the trigger.
 */
using UnityEngine;
using System.Collections;

public class ReverseTrapSpikeAnimator : MonoBehaviour
{
    public float timeOffset;
    public float waitTime;
    
    public float speed;
    public AnimationCurve animationCurve;
    
	public AudioClip trapSfx;

    private BoxCollider _trapSpikeTrigger;
    
    private Vector3[] _meshStartPosition;
    private Transform[] _meshTransform;
    
    private TrapStarter _trapStarter;

    /// <summary>
    /// The distance the meshes are lifted in Start and lowered by MoveUp.
    /// </summary>
    private float _moveThreshold = 5f;
    
    private void Awake()
    {
        _trapStarter = transform.parent.parent.gameObject.GetComponentInChildren<TrapStarter>();
        _trapSpikeTrigger = GetComponent<BoxCollider>();
        _trapSpikeTrigger.enabled = false;
        
        _meshTransform = GetChildExtension.GetChildsByComponent(transform.parent, "MeshRenderer");
        _meshStartPosition = new Vector3[_meshTransform.Length];
        
        for (int i = 0; i < _meshTransform.Length; i++)
        {
            _meshStartPosition[i] = _meshTransform[i].localPosition;
        }
    }

	void Start ()
    {
        for (int i = 0; i < _meshTransform.Length; i++)
        {
            _meshTransform[i].localPosition += _meshTransform[i].up * _moveThreshold;   // assuming y axis is vertical
        }
	}

    private void OnEnable()
    {
        _trapStarter.OnPlayerEnter += PlayerEnter;
        GameManager.OnResetCharacter += Reset;
    }

    private void OnDisable()
    {
        _trapStarter.OnPlayerEnter -= PlayerEnter;
        GameManager.OnResetCharacter -= Reset;
    }

    private void PlayerEnter()
    {
        for (int i = 0; i < _meshTransform.Length; i++)
        {
            StartCoroutine(MoveUp(_meshTransform[i], i));
        }

        _trapSpikeTrigger.enabled = true;
    }

    private IEnumerator MoveUp(Transform meshTransform, int id)
    {
		float _pitch = Random.Range(1f, 1.5f);
        
        Vector3 _currentPosition = meshTransform.localPosition;
        Vector3 _finalPosition = _currentPosition;
        float _t = 0f;
        
        // Mesh i waits i times waitTime plus timeOffset. With waitTime 0.1 and timeOffset 0.5,
        // that is 0.5, 0.6 and 0.7 s.
        yield return new WaitForSeconds(id * waitTime + timeOffset);
        
        // Only the first mesh plays the sound, at a pitch between 1 and 1.5.
        if (id == 0)
        {
            UnitySingleton<AudioManager>.Instance.PlaySFX(trapSfx, SoundType.SFX, 1f, _pitch, true);
        }
        
        // Runs for 1/speed seconds, feeding the curve a progress from 0 to about 1. A curve value
        // of 1 lowers the mesh the full _moveThreshold.
        while(_t < (1f / speed))
        {
            _t += Time.deltaTime;
            _finalPosition = _currentPosition - meshTransform.up * animationCurve.Evaluate(_t * speed) * _moveThreshold;
            
            meshTransform.localPosition = _finalPosition;
            
            yield return null;
        }
    }
    
    private void Reset()
    {
        // Stops pending MoveUp coroutines first, so none moves a mesh after it is restored.
        StopAllCoroutines();
        for (int i = 0; i < _meshTransform.Length; i++)
        {
            _meshTransform[i].localPosition = _meshStartPosition[i];
            _meshTransform[i].localPosition += _meshTransform[i].up * _moveThreshold;
        }
        
        _trapSpikeTrigger.enabled = false;
    }
}
