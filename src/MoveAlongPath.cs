/*
 * Drives an object along the points of a sibling PathGenerator once the CheckDistance above it
 * reports the player. MoveObject pushes it forward each frame at speed times the curve and steers
 * it through WaypointDirection. Each steering call also queues an end-of-frame check that advances
 * the waypoint, loops back or ends the path. Character resets restore a saved position, waypoint
 * and moving state, which a checkpoint can replace.
 */
using UnityEngine;
using System.Collections;

public class MoveAlongPath : MonoBehaviour
{
    #region PublicVariables
    /// <summary>
    /// duration is used only when moveBy is Duration; SetSpeed then overwrites speed.
    /// </summary>
    public float duration, speed;
    public MoveBy moveBy;
    public bool useCheckPoint, useZPosition, loop, useYPosition;
    public AnimationCurve speedCurve;
    public event System.Action OnEndOfThePath;
    public int forcedWaypoint;
    public float timeOffset;
    #endregion

    #region PrivateVariables
    private PathGenerator _pathGenerator;
    private CheckDistance _checkDistance;
    private float _distance2D, _postDistance2D;
    private Vector3[] _waypoint;
    private int _waypointIndex, _currentIndex, _arraySize;
    private float _step;
    private Transform _transform, _bossResetPoint;
    private Vector3 _onResetPosition, _startRotation;
    private int _onResetWaypoint;
    private bool _canMove, _onResetCanMove;
    private float _baseLength;
    #endregion

    public float turnTime = 3f;
    public float precision = 1f;


    void Awake()
    {
        _transform = transform;
        // Needs a PathGenerator under the parent and a CheckDistance under the grandparent;
        // OnEnable subscribes to the latter right after Awake.
        _pathGenerator = transform.parent.GetComponentInChildren<PathGenerator>();
        _checkDistance = transform.parent.parent.GetComponentInChildren<CheckDistance>();
        if (useCheckPoint)
        {
            _bossResetPoint = GameObject.Find("_BossResetPoint").transform;
        }

    }
    void OnEnable()
    {
        _checkDistance.OnPlayerTrigger += PlayerTrigger;
        GameManager.OnResetCharacter += Reset;
        CheckPointTrigger.OnActivateCheckPoint += CheckPoint;
    }
    void OnDisable()
    {
        _checkDistance.OnPlayerTrigger -= PlayerTrigger;
        GameManager.OnResetCharacter -= Reset;
        CheckPointTrigger.OnActivateCheckPoint -= CheckPoint;
    }
    void Start()
    {
        _arraySize = _pathGenerator.allPoints.Length;
        _waypoint = new Vector3[_arraySize];
        _onResetWaypoint = 1;
        _waypointIndex = _onResetWaypoint;
        _baseLength = _pathGenerator.TotalLength();

        _transform.position = _pathGenerator.startPoint;
        _onResetPosition = _transform.position;
        _startRotation = _transform.eulerAngles;
        SetSpeed();
    }
    public Vector3 WaypointDirection()
    {
        _waypoint[_waypointIndex] = _pathGenerator.allPoints[_waypointIndex];

        Vector3 _moveDir;
        // With useYPosition off, both heights are zeroed, so steering stays flat in the xz plane.
        float _wayPointY = useYPosition ? _waypoint[_waypointIndex].y : 0;
        float _transformY = useYPosition ? _transform.position.y : 0;

        Vector3 _tempPos = new Vector3(_waypoint[_waypointIndex].x, _wayPointY, _waypoint[_waypointIndex].z);
        Vector3 _tempTransform = new Vector3(_transform.position.x, _transformY, _transform.position.z);
        Vector3 targetDir = _tempPos - _tempTransform;

        // turnTime is the maximum turn in radians per second; RotateTowards caps this frame's turn
        // at that angle and keeps the length of forward.
        _step = turnTime * Time.deltaTime;
        _moveDir = Vector3.RotateTowards(_transform.forward, targetDir, _step, 0.0F);
        _moveDir = new Vector3(_moveDir.x, _moveDir.y, _moveDir.z);

        Debug.DrawRay(_transform.position, _moveDir * 5, Color.red);

        _currentIndex = _waypointIndex;
        Vector2 _2DPosition = new Vector2(_transform.position.x, _transform.position.z);
        Vector2 _2DWayPoint = new Vector2(_waypoint[_waypointIndex].x, _waypoint[_waypointIndex].z);

        // Horizontal distance to the target, ignoring height; MoveToNextPoint compares it with a
        // second reading taken at the end of the frame.
        _distance2D = Vector2.Distance(_2DPosition, _2DWayPoint);

        StartCoroutine(MoveToNextPoint());

        return _moveDir;
    }
    IEnumerator MoveToNextPoint()
    {
        yield return new WaitForEndOfFrame();

        Vector2 _2DPosition = new Vector2(_transform.position.x, _transform.position.z);
        Vector2 _2DWayPoint = new Vector2(_waypoint[_waypointIndex].x, _waypoint[_waypointIndex].z);

        _postDistance2D = Vector2.Distance(_2DPosition, _2DWayPoint);

        // Advances when within precision of the target, or when the later distance has grown,
        // which means the object is moving away; with precision 1, a distance of 0.8 advances.
        if (_distance2D < precision || _postDistance2D > _distance2D)
        {
            if (_currentIndex == _waypointIndex)
            {
                if (_waypointIndex == _arraySize - 1)
                {
                    if (loop)
                    {
                        ResetWayPoint();
                    }
                    else
                    {
                        EndOfThePath();
                    }
                }
                else
                {
                    if (_waypointIndex < _arraySize)
                    { _waypointIndex++; }
                    else
                    {
                        EndOfThePath();
                    }
                }
            }
        }
    }
    void ResetWayPoint()
    {
        _waypointIndex = _onResetWaypoint;
        _transform.position = _onResetPosition;
        _transform.eulerAngles = _startRotation;
    }
    /// <summary>
    /// Snaps to the last point, raises OnEndOfThePath and clears _canMove, so the MoveObject loop
    /// exits on its next check.
    /// </summary>
    void EndOfThePath()
    {
        _transform.position = _waypoint[_arraySize - 1];
        if (OnEndOfThePath != null) { OnEndOfThePath(); }
        _canMove = false;
        StopCoroutine("MoveObject");
    }
    /// <summary>
    /// A true signal (re)starts MoveObject, so only one runs; a false one stops it only on looping
    /// paths, so a one-way object keeps going after the player leaves.
    /// </summary>
    void PlayerTrigger(bool enable)
    {
        if (enable)
        {
            _canMove = true;
            StopCoroutine("MoveObject");
            StartCoroutine("MoveObject");
        }
        else if (!enable && loop)
        {
            StopCoroutine("MoveObject");
        }
    }
    IEnumerator MoveObject()
    {
        yield return new WaitForSeconds(timeOffset);
        float _t = 0;
        // _t counts seconds since moving began and is the curve's input, so speedCurve shapes
        // speed over time, not over distance.
        while (_canMove)
        {
            _t += Time.deltaTime;
            _transform.Translate(Vector3.forward * Time.deltaTime * speed * speedCurve.Evaluate(_t));
            _transform.localRotation = Quaternion.LookRotation(WaypointDirection());
            yield return null;
        }
    }
    void Reset()
    {
        _canMove = _onResetCanMove;
        _waypointIndex = _onResetWaypoint;
        transform.position = _onResetPosition;
        transform.eulerAngles = _startRotation;
    }
    void CheckPoint(int objcectId)
    {
        if (useCheckPoint)
        {
            // The checkpoint id is ignored; any activation moves the restart to the boss reset
            // point with moving already on.
            _onResetWaypoint = forcedWaypoint;
            _onResetPosition = _bossResetPoint.position;
            _onResetCanMove = true;
        }
    }
    void SetSpeed()
    {
        // Picks a speed that covers the path in duration seconds at a curve value of 1: a length
        // of 30 over 10 seconds gives 3.
        if (moveBy == MoveBy.Duration)
        {
            speed = _baseLength / duration;
        }
    }
    #region ScriptStructure
    public enum MoveBy { Duration, Speed }
    #endregion
}
