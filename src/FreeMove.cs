/*
 * Moves the child named "_Transform" back and forth along one local axis while a CheckDistance
 * trigger reports the player nearby. The offset comes each frame from a sine wave or an animation
 * curve. Awake finds the child, its start position and the trigger, and sets the curve's wrap
 * mode. OnEnable binds the chosen offset function and subscribes to the trigger and to
 * GameManager's character reset. PlayerTrigger starts or stops the MoveObject coroutine, which
 * writes only the selected axis, and Reset puts the child back at its start.
 */
using UnityEngine;
using System.Collections;

public class FreeMove : MonoBehaviour
{
    public enum MoveType { MathSin, Curve }
    public MoveType moveType;

    public enum MoveDirection { X, Y, Z }
    public MoveDirection moveDirection;

    public enum AnimationType { Loop, PingPong, OneShot }
    public AnimationType animationType;

    private delegate float ObjectMoveType();
    private ObjectMoveType _objectMoveType;

    public float speed;
    public float range;
    public float timeOffset;
    /// <summary>
    /// timeOffset is in units of π, so 0.5 becomes about 1.571 and shifts the sine a quarter cycle;
    /// in curve mode it is added to curve time as is.
    /// </summary>
    private float _timeOffset { get { return timeOffset * Mathf.PI; } }

    public AnimationCurve animationCurve;

    private CheckDistance _checkDistance;
    private Transform _transform;
    private Vector3 _startUpPosition;
    private float _selectedComponent;
    private bool _isPlayerNear;
    private bool _eventRised;
    private float _startTime;

    private Vector3 _movedAxisPosition = Vector3.zero;

    public bool centerAnimation;
    public bool riseEvent;
    public bool reverseAnimation;
    private int _reverseAnimationMult;

    private PlayerState _playerState;

    public event System.Action OnHitObject;
    public event System.Action OnPlayerEnter;
    public event System.Action OnResetAnimation;

    public bool showHandle;

    void Awake()
    {
        _transform = base.transform.FindChild("_Transform").transform;
        _startUpPosition = _transform.localPosition;

        // With reverseAnimation set, every offset from MathSin and Curve is negated.
        _reverseAnimationMult = reverseAnimation ? -1 : 1;

        // If the parent holds a _CheckDistance, that shared trigger is used and this object's own
        // _CheckDistance child is destroyed, so all objects under the parent react to one trigger.
        if (base.transform.parent != null && base.transform.parent.FindChild("_CheckDistance"))
        {
           _checkDistance = base.transform.parent.FindChild("_CheckDistance").gameObject.GetComponent<CheckDistance>();
            Destroy(base.transform.FindChild("_CheckDistance").gameObject);
        }
        else
        {
            _checkDistance = base.transform.FindChild("_CheckDistance").gameObject.GetComponent<CheckDistance>();
        }

        // The post-wrap mode decides what happens after the last key. Loop repeats, PingPong runs
        // back and forth, and ClampForever holds the last value. ClampForever also stops RiseEvent
        // from rearming.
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
    }

    void OnEnable()
    {
        if (moveType == MoveType.MathSin)
        {
            // The offset function is bound once per enable; OnDisable removes a delegate equal to
            // the one added here.
            _objectMoveType += new ObjectMoveType(MathSin);
        }
        else if (moveType == MoveType.Curve)
        {
            _objectMoveType += new ObjectMoveType(Curve);
        }

        if (_checkDistance)
        {
            _checkDistance.OnPlayerTrigger += PlayerTrigger;
        }

        GameManager.OnResetCharacter += Reset;
    }


    void OnDisable()
    {
        if (moveType == MoveType.MathSin)
        {
            _objectMoveType -= new ObjectMoveType(MathSin);
        }
        else if (moveType == MoveType.Curve)
        {
            _objectMoveType -= new ObjectMoveType(Curve);
        }

        if (_checkDistance)
        {
      
            _checkDistance.OnPlayerTrigger -= PlayerTrigger;
        }

        GameManager.OnResetCharacter -= Reset;
    }

    void Start()
    {
        // Requires an object tagged Player that carries PlayerState; PlayerTrigger reads it when
        // the player leaves.
        _playerState =GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerState>();
    }

    IEnumerator MoveObject()
    {
        while (_isPlayerNear)
        {
            // The enum value doubles as the axis index 0, 1 or 2, and the result is the offset
            // plus the start coordinate on that axis.
            _movedAxisPosition[(int)moveDirection] = _objectMoveType() + _startUpPosition[(int)moveDirection];
            Vector3 _otherAxesPosition = _transform.localPosition;
            _otherAxesPosition[(int)moveDirection] = 0;
            // Other axes come from the current position with the moved axis zeroed. For axis Y,
            // start y 2, offset 0.5 and current (1,7,3), the result is (1,2.5,3).
            _transform.localPosition = _movedAxisPosition + _otherAxesPosition;
            yield return null;
        }
    }

    private float MathSin()
    {
        // The amplitude is range/2, so range 4 swings from -2 to 2. It uses absolute Time.time, so
        // re-entry does not restart the phase.
        return Mathf.Sin((Time.time * speed) + _timeOffset) * (range / 2) * _reverseAnimationMult;
    }

    private float Curve()
    {
        // Curve time counts from the last PlayerTrigger call, scaled by speed, and the curve value
        // is scaled by range.
        float value = animationCurve.Evaluate(((Time.time - _startTime) * speed) + _timeOffset) * range * _reverseAnimationMult;
        RiseEvent();
        if (centerAnimation)
        {
            // centerAnimation shifts the output down by half the range, so a curve running 0 to 1
            // with range 4 moves from -2 to 2.
            value -= 0.5f * range * _reverseAnimationMult;
        }
        return value;
    }

    private void RiseEvent()
    {
        if (riseEvent)
        {
            // Needs at least two keys; the event point is the second key's time.
            float triggerPoint = animationCurve.keys[1].time;
            int sign = _timeOffset < 0 ? -1 : 1;
            float fraction = Mathf.Abs(_timeOffset) % 1;
            // _mod is the position within a one-unit cycle, using only the fractional part of the
            // offset. Elapsed 2.3 s at speed 1 with no offset gives 0.3. C# % keeps the sign of
            // the left side, so a negative result matches neither branch.
            float _mod = ((Time.time - _startTime) * speed + (fraction * sign)) % 1;

            // OnHitObject fires once when the cycle passes the trigger point. It fires again only
            // after the cycle wraps back below it, which never happens under ClampForever.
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
        // _startTime is reset on both entry and exit, so curve mode starts again from time 0 on
        // every approach.
        _startTime = Time.time;

        if (_isPlayerNear)
        {
            // The coroutine is started by name so that StopCoroutine with the same string can stop
            // it.
            StartCoroutine("MoveObject");

            if (riseEvent && OnPlayerEnter != null)
            {
                OnPlayerEnter();
            }
        }
        else
        {
            // If the player leaves while isDead is set, the coroutine keeps running until Reset
            // stops it.
            if(!_playerState.isDead)StopCoroutine("MoveObject");
        }
    }

    private void Reset()
    {
        StopCoroutine("MoveObject");
        _transform.localPosition = _startUpPosition;
        _eventRised = false;
    }
}
