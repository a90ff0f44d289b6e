/*
 * Swings the child named "_Transform" around one local axis while a CheckDistance trigger reports
 * the player nearby. The angle comes from a sine wave or an animation curve, added to the starting
 * Euler angle on that axis. Awake finds the child, the trigger and the start angles and sets the
 * curve wrap mode. OnEnable binds the angle function, which Start then uses once to set the
 * initial pose that Reset later restores. PlayerTrigger starts or stops the per-frame coroutine,
 * and in curve mode with riseEvent set, OnHitObject fires once per cycle at the curve's second
 * key.
 */
using UnityEngine;
using System.Collections;

public class FreeRotation : MonoBehaviour
{
    public enum RotationType { MathSin, Curve }
    public RotationType rotationType;

    public enum RotationDirection { X, Y, Z }
    public RotationDirection rotationDirection;

    public enum RotationUsage { Swing, Fall }
    public RotationUsage rotationUsage;

    public enum AnimationType { Loop, PingPong, OneShot }
    public AnimationType animationType;

    private delegate float ObjectRotationType();
    private ObjectRotationType _objectRotationType;

    public float speed;
    public float range;
    public float timeOffset;
    /// <summary>
    /// The offset is in units of π and clamped to ±π, so 0.5 gives about 1.571, while 1.5 (about
    /// 4.71) is cut to about 3.14.
    /// </summary>
    private float _timeOffset { get { return Mathf.Clamp(timeOffset * Mathf.PI,-Mathf.PI,Mathf.PI); } }
    public AnimationCurve animationCurve;
    
    private CheckDistance _checkDistance;
    private Transform _transform;
    private Vector3 _startUpRotation;
    private Vector3 _resettedRotation;
    private float _selectedComponent;
    private bool _isPlayerNear;
    private bool _eventRised;
    private float _startTime;

    private Vector3 _axisRotation = Vector3.zero;

    public bool centerAnimation;
    public bool riseEvent;

    public event System.Action OnHitObject;
    public event System.Action OnPlayerEnter;
    public event System.Action OnResetAnimation;

    public bool showHandle;

    void Awake()
    {
        _transform = base.transform.FindChild("_Transform").transform;
        _startUpRotation = _transform.localEulerAngles;

        // If the parent holds a _CheckDistance, that shared trigger is used and this object's own
        // _CheckDistance child is destroyed.
        if (base.transform.parent != null && base.transform.parent.FindChild("_CheckDistance"))
        {
            _checkDistance = base.transform.parent.FindChild("_CheckDistance").gameObject.GetComponent<CheckDistance>();
            Destroy(base.transform.FindChild("_CheckDistance").gameObject);
        }
        else
        {
            _checkDistance = base.transform.FindChild("_CheckDistance").gameObject.GetComponent<CheckDistance>();
        }

        // The wrap mode sets what the curve does past its last key; ClampForever also keeps
        // RiseEvent from rearming.
        switch (animationType)
        {
            case AnimationType.Loop:
                animationCurve.postWrapMode = WrapMode.Loop;
                break;
            case AnimationType.PingPong:
                animationCurve.postWrapMode = WrapMode.PingPong;
                break;
            case AnimationType.OneShot:
                animationCurve.postWrapMode = WrapMode.ClampForever;
                break;
        }
        // Setting the time here gives Start's first RotateObj call a curve time near 0 before any
        // trigger.
        _startTime = Time.time;
    }

    void OnEnable()
    {
        if (rotationType == RotationType.MathSin)
        {
            _objectRotationType += new ObjectRotationType(MathSin);
        }
        else if (rotationType == RotationType.Curve)
        {
            // OnEnable runs before Start, so the delegate is bound when Start calls RotateObj.
            _objectRotationType += new ObjectRotationType(Curve);
        }

        if (_checkDistance)
        {
            _checkDistance.OnPlayerTrigger += PlayerTrigger;
        }

        GameManager.OnResetCharacter += Reset;
    }


    void OnDisable()
    {
        if (rotationType == RotationType.MathSin)
        {
            _objectRotationType -= new ObjectRotationType(MathSin);
        }
        else if (rotationType == RotationType.Curve)
        {
            _objectRotationType -= new ObjectRotationType(Curve);
        }

        if (_checkDistance)
        {
            _checkDistance.OnPlayerTrigger -= PlayerTrigger;
        }

        GameManager.OnResetCharacter -= Reset;
    }

    void Start()
    {
        // Applies the pose for the current time once, and records it as the pose Reset returns to,
        // rather than the raw start angles.
        RotateObj();             
        _resettedRotation = _transform.localEulerAngles;
    }

    IEnumerator RotateObjectCoRoutine()
    {
        while (_isPlayerNear)
        {
            RotateObj();
            yield return null;
        }

    }

    private void RotateObj()
    {
        // The enum value serves as the axis index, and the angle is the offset plus the start
        // angle on that axis.
        _axisRotation[(int)rotationDirection] = _objectRotationType() + _startUpRotation[(int)rotationDirection];
        Vector3 _otherAxesRotation = _transform.localEulerAngles;
        // Other axes keep their current Euler angles with the moved axis zeroed, so only the
        // selected axis is overwritten.
        _otherAxesRotation[(int)rotationDirection] = 0;
        _transform.localEulerAngles = _axisRotation + _otherAxesRotation;
    }

    private float MathSin()
    {
        // The amplitude is range/2, so range 90 swings from -45 to 45 degrees around the start
        // angle.
        return Mathf.Sin((Time.time * speed) + _timeOffset) * (range / 2);
    }

    private float Curve()
    {
        // Curve time counts from the last trigger call (or from Awake before any), scaled by
        // speed; the output is scaled by range.
        float value = animationCurve.Evaluate(((Time.time - _startTime) * speed) + _timeOffset) * range;
        RiseEvent();
        if (centerAnimation)
        {
            // centerAnimation shifts a 0 to 1 curve so that range 90 swings from -45 to 45.
            value -= 0.5f * range;
        }
        return value;
    }

    private void RiseEvent()
    {
        if (riseEvent)
        {
            // Needs at least two keys; the trigger point is the second key's time.
            float triggerPoint = animationCurve.keys[1].time;
            int sign = _timeOffset < 0 ? -1 : 1;
            float fraction = Mathf.Abs(_timeOffset) % 1;
            // Cycle position in 0 to 1 from elapsed time and the offset's fractional part; a
            // negative result matches neither branch below.
            float _mod = ((Time.time - _startTime) * speed + (fraction * sign)) % 1;

            // OnHitObject fires once per pass over the trigger point and rearms only when the
            // cycle wraps, never under ClampForever.
            if (_mod > triggerPoint && !_eventRised)
            {
                _eventRised = true;
                if (OnHitObject != null) OnHitObject();
            }
            else if (_mod >= 0 && _mod < triggerPoint && _eventRised && animationCurve.postWrapMode != WrapMode.ClampForever)
            {
                _eventRised = false;
                if (OnResetAnimation != null) OnResetAnimation();

            }
        }
    }

    private void PlayerTrigger(bool isPlayerNear)
    {
        _isPlayerNear = isPlayerNear;
        // Resetting _startTime on entry and exit restarts curve mode at time 0 on every approach.
        _startTime = Time.time;
        if (_isPlayerNear)
        {          
            StartCoroutine("RotateObjectCoRoutine");
            if (riseEvent && OnPlayerEnter != null)
            {
                OnPlayerEnter();
            }
        }
        else
        {
            StopCoroutine("RotateObjectCoRoutine");
        }
    }

    private void Reset()
    {
        // Called from GameManager.OnResetCharacter; it stops rotation, restores the pose recorded
        // in Start and rearms the event.
        StopCoroutine("RotateObjectCoRoutine");

        _transform.localEulerAngles = _resettedRotation;
        _eventRised = false;
    }
}
