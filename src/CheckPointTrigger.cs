/*
 * Turns the totem into a one-time respawn checkpoint. The first time the living player touches its
 * trigger, it publishes the respawn point and the player's rotation direction, raises an
 * activation event carrying the fx object's instance id, plays a sound and animates the totem.
 * Awake puts the head, feathers and heart colour into a hidden start pose. The coroutines started
 * by AnimateTotem then move the parts toward their rest pose through the shared animationCurve.
 * Death and reset events from DeathTrigger and GameManager toggle _dead, which blocks activation
 * while the player is dead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CheckPointTrigger : MonoBehaviour {

    #region Event
    /// <summary>
    /// Raised with reSpawnPoint's world position and the player's PlayerMotor.rotDirection when
    /// this checkpoint is activated.
    /// </summary>
    public static event System.Action<Vector3, int> CheckPointPosition;
    /// <summary>
    /// Raised with _gameObjectId, the instance id of fx, so listeners can tell which checkpoint
    /// fired.
    /// </summary>
    public static event System.Action<int> OnActivateCheckPoint;

    public Transform reSpawnPoint;
    #endregion Event

    #region Animation Params
    public Transform headTransform;
    public Transform leftWing;
    public Transform rightWing;
    public Transform featherRoot;
    public GameObject eyeHeadNormal;
    public GameObject eyeHeadClosed;
    public GameObject eyeBottomNormal;
    public GameObject eyeBottomClosed;
    public GameObject heartGlowObject;
    public AudioClip sfx;
    #endregion Animation Params

    public GameObject fx;
    public AnimationCurve animationCurve;
    public Color[] heartDesiredColor = new Color[4];

    private int _gameObjectId;
    private bool _dead;
    private bool _hasReached;

    private Vector3 _headDesiredPosition;
    /// <summary>
    /// Rest positions for 17 feathers; Awake and AnimateTotem index 0 to 16, so
    /// featherRoot.GetChildsByName must return at least 17 children.
    /// </summary>
    private Vector3[] _featherDesiredPosition = new Vector3[17];
    private Color _heartStartColor;
    private Color _heartDesiredColor;

    private Transform[] _sortedFeatherChilds;

    private void Awake()
    {
        _gameObjectId = fx.GetInstanceID();

        #region Setting Init
        // The head's editor position is its rest pose; the head then starts at local y 3.6, and
        // MoveHead adds the curve value to that y.
        _headDesiredPosition = headTransform.localPosition;
        Vector3 _headStartPosition = _headDesiredPosition;
        _headStartPosition.y = 3.6f;
        headTransform.localPosition = _headStartPosition;
        Vector3[] _featherCurrentPosition = new Vector3[17];
        _sortedFeatherChilds = featherRoot.GetChildsByName();
        for (int i = 0; i < 17; i++)
        {          
            _featherDesiredPosition[i] = _sortedFeatherChilds[i].localPosition;
            // Each feather starts 1.8 units back along its own up vector; MoveFeathers adds curve
            // × up × 1.8, so a curve ending at 1 brings it back to its rest position.
            _featherCurrentPosition[i] = _featherDesiredPosition[i] - _sortedFeatherChilds[i].up * 1.8f;
            _sortedFeatherChilds[i].localPosition = _featherCurrentPosition[i];
        }
        // Picks the heart colour by level band: 1–10 uses index 0, 11–20 index 1, 21–30 index 2
        // and 31–40 index 3; for any other levelId no branch runs and _heartDesiredColor keeps its
        // default value.
        if (UnitySingleton<GameManager>.Instance.levelId > 0 && UnitySingleton<GameManager>.Instance.levelId < 11)
        {
            _heartDesiredColor = heartDesiredColor[0];
        }
        else if (UnitySingleton<GameManager>.Instance.levelId > 10 && UnitySingleton<GameManager>.Instance.levelId < 21)
        {
            _heartDesiredColor = heartDesiredColor[1];
        }
        else if (UnitySingleton<GameManager>.Instance.levelId > 20 && UnitySingleton<GameManager>.Instance.levelId < 31)
        {
            _heartDesiredColor = heartDesiredColor[2];
        }
        else if (UnitySingleton<GameManager>.Instance.levelId > 30 && UnitySingleton<GameManager>.Instance.levelId <41)
        {
            _heartDesiredColor = heartDesiredColor[3];
        }
        
        // Multiplying a Color by a float scales all four channels, alpha included: a desired (1,
        // 0.5, 0, 1) starts as (0.2, 0.1, 0, 0.2).
        _heartStartColor = _heartDesiredColor * .2f;
        heartGlowObject.renderer.material.color = _heartStartColor;

        // The open eyes stay hidden until OpenEyes swaps them in for the closed ones.
        eyeHeadNormal.renderer.enabled = false;
        eyeBottomNormal.renderer.enabled = false;
        #endregion Setting Init

    }

    private void OnEnable()
    {
        // Paired with OnDisable so that re-enabling the checkpoint doesn't subscribe twice.
        DeathTrigger.OnPlayerIsDead += PlayerIsDead;
        GameManager.OnResetCharacter += Reset;
    }

    private void OnDisable()
    {
        DeathTrigger.OnPlayerIsDead -= PlayerIsDead;
        GameManager.OnResetCharacter -= Reset;
    }

    private void OnTriggerEnter (Collider col) 
    {
        // In this class _hasReached is only ever set to true, so each checkpoint activates at most
        // once; _dead ignores a dying player's touch until GameManager's reset clears it.
        if (!_dead && !_hasReached)
        {
            if (col.CompareTag("Player"))
            {
                _hasReached = true;
                int _rotDir = col.GetComponent<PlayerMotor>().rotDirection;
                #region Trigger Event
                if (CheckPointPosition != null)
                {
                    CheckPointPosition(reSpawnPoint.position, _rotDir);
                }
                if (OnActivateCheckPoint != null)
                {
                    OnActivateCheckPoint(_gameObjectId);
                }
			    #endregion Trigger Event

                AnimateTotem();
                UnitySingleton<AudioManager>.Instance.PlaySFX(sfx, SoundType.SFX, 1f, 1f, true);           
            }           
        }
    }

    private void AnimateTotem()
    {
        // Coroutines are started by name string, so renaming MoveHead, MoveLeftArm, MoveRightArm
        // or GlowHeart breaks these calls without a compile error.
        StartCoroutine("MoveHead");
        StartCoroutine("MoveLeftArm");
        StartCoroutine("MoveRightArm");
        OpenEyes();
        StartCoroutine("GlowHeart");
        for (int i = 0; i < 17; i++)
        {
            // Each feather gets its own coroutine with a delay based on its index, so the feathers
            // rise one after another.
            StartCoroutine(MoveFeathers(i, _sortedFeatherChilds[i], _featherDesiredPosition[i]));
        }       
    }

    private IEnumerator MoveHead()
    {
        float _t = 0f;
        float _speed = 3f;
        Vector3 _pos, _currentPos, _targetPos;

        _pos = headTransform.localPosition;
        _currentPos = Vector3.zero;
        _targetPos = Vector3.zero;
        // With speed 3, _t reaches 1 after about a third of a second; the last step can push _t
        // past 1 before the final Evaluate.
        while (_t < 1f)
        {
            _t += Time.deltaTime * _speed;
            _currentPos.y = animationCurve.Evaluate(_t);
            _targetPos.y = _currentPos.y + _pos.y;
            // _targetPos keeps x and z at zero, so the head's local x and z are written as 0 while
            // it moves.
            headTransform.localPosition = _targetPos;
            yield return null;
        }
    }

    private IEnumerator MoveLeftArm()
    {
        float _t = 0f;
        float _speed = 3f;
        Vector3 _rot, _currentAngle, _targetRot;

        _rot = leftWing.localEulerAngles;
        _currentAngle = Vector3.zero;
        _targetRot = Vector3.zero;
        while (_t < 1f)
        {
            _t += Time.deltaTime * _speed;
            // Only z is animated, turning up to -90 degrees from its start angle; the x and y
            // Euler angles are written as 0.
            _currentAngle.z = animationCurve.Evaluate(_t) * -90f;
            _targetRot.z = _currentAngle.z + _rot.z;
            leftWing.localEulerAngles = _targetRot;
            yield return null;
        }
    }

    private IEnumerator MoveRightArm()
    {
        // Starts 0.1 seconds after the left wing and turns the opposite way, up to +90 degrees.
        yield return new WaitForSeconds(.1f);
        float _t = 0f;
        float _speed = 3f;
        Vector3 _rot, _currentAngle, _targetRot;

        _rot = rightWing.localEulerAngles;
        _currentAngle = Vector3.zero;
        _targetRot = Vector3.zero;
        while (_t < 1f)
        {
            _t += Time.deltaTime * _speed;
            _currentAngle.z = animationCurve.Evaluate(_t) * 90f;;
            _targetRot.z = _currentAngle.z + _rot.z;
            rightWing.localEulerAngles = _targetRot;
            yield return null;
        }
    }

    private void OpenEyes()
    {
        eyeHeadClosed.renderer.enabled = false;
        eyeBottomClosed.renderer.enabled = false;
        eyeHeadNormal.renderer.enabled = true;
        eyeBottomNormal.renderer.enabled = true;
    }

    private IEnumerator MoveFeathers(int id, Transform feather, Vector3 desiredPos)
    {
        // The delay grows with the index: feather 0 starts at once, feather 16 after 0.32 seconds.
        yield return new WaitForSeconds(0.02f * id);
        
        float _t = 0f;
        float _speed = 3f;
        Vector3 _pos, _currentPos, _targetPos;

        _pos = feather.localPosition;
        _currentPos = Vector3.zero;
        _targetPos = Vector3.zero;
        while (_t < 1f)
        {
            _t += Time.deltaTime * _speed;
            _currentPos = animationCurve.Evaluate(_t) * feather.up * 1.8f;
            _targetPos = _currentPos + _pos;
            feather.localPosition = _targetPos;
            yield return null;
        }
    }

    private IEnumerator GlowHeart()
    {
        float _t = 0f;
        // Speed 2 makes the fade last about half a second; Color.Lerp clamps _t, so overshooting 1
        // just gives the desired colour.
        float _speed = 2f;
        Color _newColor = new Color();

        while (_t < 1f)
        {
            _t += Time.deltaTime * _speed;
            _newColor = Color.Lerp(_heartStartColor, _heartDesiredColor, _t);
            heartGlowObject.renderer.material.color = _newColor;
            yield return null;
        }
    }

    /// <summary>
    /// Set by the global death event of any DeathTrigger.
    /// </summary>
    private void PlayerIsDead()
    {
        _dead = true;
    }

    private void Reset()
    {
        _dead = false;
    }
}
