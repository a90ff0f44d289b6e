/*
 * Adds an optional spider to a swinging rope. At Awake it spawns the spider in a shared scene
 * group, places it at the rope and drops its inner transform one unit. While the player is near,
 * the spider copies the rope's rotation. Once the player reaches the rope, it plays a sound,
 * enables its collider and climbs down. Jumping off or dying freezes it, and a reset puts it back.
 */
using UnityEngine;
using System.Collections;

public class AddRopeSpider : MonoBehaviour
{
    #region PrivateVariables
    public bool addSpider;
    public float spiderSpeed;
    public GameObject spider;
    public AudioClip sfx;
    private SwingingRope _swingingRope;
    private CheckDistance _checkDistance;
    private GameObject _spider;
    private Transform _ropeTransform,  _rootTransform, _transformMain;
    private bool _isPlayerSwinging, _isAnimating, _isPlayerNear;
    private Vector3 _startPosition, _startEulerAngles;
    private float _startOffset = 1, _startSpeed;
    private Collider _collider;
    private AudioSource _audioSource;
    #endregion

    #region UnityMethods
    private void Awake()
    {
        // With addSpider off, nothing is created, and OnEnable and OnDisable subscribe to nothing.
        if (addSpider)
        {
            _spider = Instantiate(spider) as GameObject;
            ParentSpiderToSceneRoot();
            _ropeTransform = transform;
            _swingingRope = _ropeTransform.GetComponent<SwingingRope>();
            // Expects a "_CheckDistance" child beside the rope and a "_Transform" child inside the
            // spider prefab.
            _checkDistance = _ropeTransform.parent.FindChild("_CheckDistance").GetComponent<CheckDistance>();
            _rootTransform = _spider.transform;
            _transformMain = _rootTransform.FindChild("_Transform");
            _rootTransform.position = _ropeTransform.position;
            _collider = _spider.GetComponentInChildren<Collider>();
            // The collider stays off until the player reaches the rope.
            _collider.enabled = false;
            _startPosition = _rootTransform.position;
            // Moves the inner transform one unit below the rope in world space; the root keeps the
            // rope position.
            _transformMain.position -= Vector3.up * _startOffset;
            _startEulerAngles = _rootTransform.localEulerAngles;
            _startSpeed = spiderSpeed;
        }
    }

    private void OnEnable()
    {
        if (addSpider)
        {
            _swingingRope.OnPlayerReachTheRope += PlayerEnter;
            _checkDistance.OnPlayerTrigger += PlayerTrigger;
            PlayerMotor.OnJumpFromSwingingRope += JumpFromRope;
            GameManager.OnResetCharacter += Reset;
            DeathTrigger.OnPlayerIsDead += Dead;
        }
    }
    private void OnDisable()
    {
        if (addSpider)
        {
            _swingingRope.OnPlayerReachTheRope -= PlayerEnter;
            _checkDistance.OnPlayerTrigger -= PlayerTrigger;
            PlayerMotor.OnJumpFromSwingingRope -= JumpFromRope;
            GameManager.OnResetCharacter -= Reset;
            DeathTrigger.OnPlayerIsDead -= Dead;
        }
    }
    
    private void PlayerEnter()
    {
        _isPlayerSwinging = true;
        // _isAnimating blocks a second start while the spider is already moving; only Reset clears
        // it.
        if (_isPlayerSwinging && !_isAnimating)
        {
            _isAnimating = true;
            _audioSource = UnitySingleton<AudioManager>.Instance.PlaySFX3d(sfx, _rootTransform, 1f, false);
            StartCoroutine("MoveSpider");
            _collider.enabled = true;
            spiderSpeed = _startSpeed;
        }
    }
    private void PlayerTrigger(bool isPlayerNear)
    {
        _isPlayerNear = isPlayerNear;
        // Starts a rotation loop on every signal; a false signal ends any running loop at its next
        // check.
        StartCoroutine("RotateSpider");
    }
    /// <summary>
    /// Setting speed to zero leaves MoveSpider running but stationary until a reset.
    /// </summary>
    private void JumpFromRope(GameObject go)
    {
        spiderSpeed = 0;
        if(_audioSource != null)
        {
            UnitySingleton<AudioManager>.Instance.StopSFX(_audioSource);
        }
    }
    private void Reset()
    {
        _isPlayerSwinging = false;
        _isAnimating = false;
        // Turns the root back first, then places the inner transform back where Awake hung it: the
        // start offset below the rope position saved in Awake.
        _rootTransform.localEulerAngles = _startEulerAngles;
        _transformMain.position = _startPosition - Vector3.up * _startOffset;
        _transformMain.localEulerAngles = Vector3.zero;
        spiderSpeed = _startSpeed;
        _collider.enabled = false;
        if (_audioSource != null)
        {
            UnitySingleton<AudioManager>.Instance.StopSFX(_audioSource);
        }
    }
    private void Dead()
    {
        spiderSpeed = 0;
    }
    private IEnumerator RotateSpider()
    {
        while (_isPlayerNear)
        {
            _rootTransform.rotation = _ropeTransform.rotation;
            yield return null;
        }
    }
    private IEnumerator MoveSpider()
    {
        while (_isPlayerSwinging)
        {
            // Moves down along the inner transform's own up axis, so the climb follows the rope's
            // tilt.
            _transformMain.Translate(-Vector3.up * Time.deltaTime * spiderSpeed);
            yield return null;
        }
    }
    /// <summary>
    /// Reuses the "ENEMIES" and "ROPE_SPIDER" objects found by name and creates whichever is
    /// missing, so all rope spiders share one group.
    /// </summary>
    private void ParentSpiderToSceneRoot()
    {
        GameObject _enemies = GameObject.Find("ENEMIES");
        GameObject _spider_M = GameObject.Find("ROPE_SPIDER");
        if (!GameObject.Find("ENEMIES"))
        {
            _enemies = new GameObject("ENEMIES");
            _spider_M = new GameObject("ROPE_SPIDER");
            _spider_M.transform.parent = _enemies.transform;
        }
        if (!GameObject.Find("ROPE_SPIDER"))
        {
            _spider_M = new GameObject("ROPE_SPIDER");
            _spider_M.transform.parent = _enemies.transform;
        }

        _spider.transform.parent = _spider_M.transform;
    } 
    #endregion
}
