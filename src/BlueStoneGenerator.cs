/*
 * Lays out blue stone clones at load time from this object's child control points, then deletes
 * itself. Awake sorts the children by name and positions them for the chosen layout. It then
 * instantiates clones either at three points around the centre or along one or two quadratic
 * Bézier curves through consecutive control points. The clones are reparented to this object's
 * parent, so they outlive the Destroy in Start. OnDrawGizmos repeats the same positioning in the
 * editor to preview stone spots, curve lines and handles.
 */
using UnityEngine;

public class BlueStoneGenerator : MonoBehaviour
{
    /// <summary>
    /// Point places exactly three stones in a triangle. Row spreads stones along a curve through
    /// the control points.
    /// </summary>
    public enum GenerationType
    {
        Point,
        Row
    }

    public GenerationType generationType;
    public GameObject blueStone;
    /// <summary>
    /// Stones on the main curve. It should be at least 2, since GetInterpolatedPositions divides by
    /// this count minus one.
    /// </summary>
    public int blueStoneCount = 7;
    public float height;
    public float width;
    /// <summary>
    /// When set, the first three control points are computed from width and height instead of being
    /// placed by hand, and handle gizmos are not drawn.
    /// </summary>
    public bool editWithNumber;
    public bool flatLine;
    public float radius = 1.2f;
    public bool addSecondaryControl;
    /// <summary>
    /// Stones on the second curve. Its first stone falls on the main curve's end point, so only
    /// this count minus one are spawned.
    /// </summary>
    public int secondaryBlueStoneCount = 7;
    public bool canHover;

    public bool displayBlueStonePlacament;
    public bool displayLine;
    public bool displayHandles;

    /// <summary>
    /// Holds the same transforms as _sortedTransform, in the same order. The curve math reads from
    /// this array.
    /// </summary>
    private Transform[] _controlPoints;
    /// <summary>
    /// Children ordered by name. Indices 0 to 2 shape the main curve, and 3 to 4 extend it into the
    /// secondary curve.
    /// </summary>
    private Transform[] _sortedTransform;

    void Awake()
    {
        // The order matters here: children must be sorted before they are positioned, and
        // positioned before any clone reads them.
        _sortedTransform = transform.GetChildsByName();

        GetControlPointsPositions();

        if (generationType == GenerationType.Point)
        {
            InstantiatePointTypeBluwStone();
        }
        else if (generationType == GenerationType.Row)
        {
            InstantiateRowTypeBlueStone();
        }
    }

    void Start()
    {
        // The clones were reparented in Awake, so removing the generator and its control-point
        // children leaves the stones in place.
        Destroy(gameObject);
    }

    void OnDrawGizmos()
    {
        if (Debug.isDebugBuild)
        {
            // Rebuilt on every gizmo pass, which also moves the child transforms in the scene, so
            // changes to width, height or radius show at once.
            _sortedTransform = transform.GetChildsByName();

            GetControlPointsPositions();

            if (generationType == GenerationType.Point)
            {
                if (displayBlueStonePlacament)
                {
                    Gizmos.color = new Color(.4f, .5f, .8f, 1);

                    // The Point layout only ever uses the first three children.
                    for (int i = DefaultValues.ZERO; i < DefaultValues.THREE; i++)
                    {
                        Gizmos.DrawSphere(_sortedTransform[i].position, .3f);
                    }
                }
            }
            else if (generationType == GenerationType.Row)
            {
                if (displayLine)
                {
                    Gizmos.color = Color.white;

                    for (int i = DefaultValues.ZERO; i < blueStoneCount - 1; i++)
                    {
                        Gizmos.DrawLine(GetInterpolatedPositions(i, 0), GetInterpolatedPositions(i + 1, 0));
                    }

                    if (addSecondaryControl)
                    {
                        for (int i = DefaultValues.ZERO; i < secondaryBlueStoneCount - 1; i++)
                        {
                            Gizmos.DrawLine(GetInterpolatedPositions(i, 2), GetInterpolatedPositions(i + 1, 2));
                        }
                    }
                }

                if (displayBlueStonePlacament)
                {
                    Gizmos.color = new Color(.4f, .5f, .8f, 1);

                    for (int i = DefaultValues.ZERO; i < blueStoneCount; i++)
                    {
                        Gizmos.DrawSphere(GetInterpolatedPositions(i, 0), .3f);
                    }

                    if (addSecondaryControl)
                    {
                        for (int i = DefaultValues.ZERO; i < secondaryBlueStoneCount; i++)
                        {
                            Gizmos.DrawSphere(GetInterpolatedPositions(i, 2), .3f);
                        }
                    }
                }

                // Only active children get a handle. With the secondary curve off,
                // SetSecondaryPositions has deactivated children 3 and 4.
                if (displayHandles && !editWithNumber)
                {
                    for (int i = DefaultValues.ZERO; i < _controlPoints.Length; i++)
                    {
                        if (_sortedTransform[i].gameObject.activeSelf)
                        {
                            Gizmos.color = Color.white;
                            Gizmos.DrawWireSphere(_controlPoints[i].position, .2f);
                        }
                    }
                }
            }
        }
    }

    void GetControlPointsPositions()
    {
        // Needs at least three children for either layout, and five when the secondary curve is
        // enabled.
        int childCount = transform.childCount;

        _controlPoints = new Transform[childCount];
        
        for (int i = DefaultValues.ZERO; i < childCount; i++)
        {
            _controlPoints[i] = _sortedTransform[i];            
        }

        if (generationType == GenerationType.Point)
        {
            SetPointTypePosition();
        }
        else if (generationType == GenerationType.Row)
        {            
            SetRowTypePosition();
        }
    }
    
    void SetPointTypePosition()
    {
        // Example with radius 1.2: the points land at (-1.2, -0.6), (0, 1.2) and (1.2, -0.6) along
        // this object's right and up axes, forming an upward triangle.
        _controlPoints[0].position = transform.position + (transform.right * -radius) + (transform.up * -radius / 2);

        _controlPoints[1].position = transform.position + (transform.up * radius);

        _controlPoints[2].position = transform.position + (transform.right * radius) + (transform.up * -radius / 2);       
    }

    void SetRowTypePosition()
    {
        if (editWithNumber)
        {
            // Example with width 3 and height 2: the ends sit 3 left and 3 right, and the middle
            // point sits 2 up. The middle is a Bézier control point, so the curve's apex at t =
            // 0.5 only reaches 0.25·P0 + 0.5·P1 + 0.25·P2, which is 1 up.
            _sortedTransform[0].position = transform.position + (transform.right * -width);
            _sortedTransform[2].position = transform.position + (transform.right * width);
            
            if (!flatLine)
            {
                _sortedTransform[1].position = transform.position + (transform.up * height);
            }
            else
            {
                // Placing the control point midway between the ends makes the quadratic curve a
                // straight line.
                _sortedTransform[1].position = (_sortedTransform[0].position + _sortedTransform[2].position) / 2;
            }
        }
        
        SetSecondaryPositions();
    }

    void SetSecondaryPositions()
    {
        if (addSecondaryControl)
        {
            // Toggling children 3 and 4 active here is what shows or hides their handles in
            // OnDrawGizmos.
            _sortedTransform[3].gameObject.SetActive(true);
            _sortedTransform[4].gameObject.SetActive(true);

            if (editWithNumber)
            {
                // Shifts a copy of the main curve by its own span. With ends at -3 and +3 right,
                // dif is 6 right, so point 3 sits 6 right of the apex and point 4 at +9. The
                // second curve therefore starts at point 2.
                Vector3 dif = _sortedTransform[2].position - _sortedTransform[0].position;

                _sortedTransform[3].position = _sortedTransform[1].position + dif;
                _sortedTransform[4].position = _sortedTransform[2].position + dif;
            }
        }
        else
        {
            if (_sortedTransform.Length > 3) _sortedTransform[3].gameObject.SetActive(false);
            if (_sortedTransform.Length > 4) _sortedTransform[4].gameObject.SetActive(false);
        }
    }

    Vector3 GetInterpolatedPositions(int id, int pointId)
    {
        Vector3 position;
        float t;

        // pointId 0 uses control points 0 to 2 for the main curve. pointId 2 uses points 2 to 4,
        // sharing point 2 with the main curve's end.
        int blueStoneNum = pointId == 0 ? blueStoneCount : secondaryBlueStoneCount;

        // t runs evenly from 0 to 1. With 7 stones, id 3 gives t = 0.5.
        t = id / (blueStoneNum - 1f);

        // Quadratic Bézier: (1-t)²P0 + 2(1-t)t·P1 + t²P2. The curve passes through the two end
        // points but only bends toward the middle one.
        position = (1 - t) * (1 - t) * _controlPoints[pointId].position + 2 * (1 - t) * t * _controlPoints[pointId + 1].position + t * t * _controlPoints[pointId + 2].position;

        return position;
    }

    void InstantiateRowTypeBlueStone()
    {
        GameObject blueStoneClone;
        
        for (int i = DefaultValues.ZERO; i < blueStoneCount; i++)
        {
            blueStoneClone = Instantiate(blueStone, GetInterpolatedPositions(i, 0), Quaternion.identity) as GameObject;
            EditClonedBlueStone(blueStoneClone, canHover);
        }
        
        if (addSecondaryControl)
        {
            // Starts at 1 because index 0 would duplicate the main curve's last stone at point 2.
            for (int i = 1; i < secondaryBlueStoneCount; i++)
            {
                blueStoneClone = Instantiate(blueStone, GetInterpolatedPositions(i, 2), Quaternion.identity) as GameObject;
                EditClonedBlueStone(blueStoneClone, canHover);
            }
        }
    }

    void InstantiatePointTypeBluwStone()
    {
        GameObject blueStoneClone;

        // The Point layout always spawns exactly three stones, and they never hover.
        for (int i = DefaultValues.ZERO; i < DefaultValues.THREE; i++)
        {
            blueStoneClone = Instantiate(blueStone, _sortedTransform[i].position, Quaternion.identity) as GameObject;
            EditClonedBlueStone(blueStoneClone, false);
        }
    }
    
    void EditClonedBlueStone(GameObject blueStone, bool hover)
    {
        // Reparenting to the parent keeps the clones alive after this generator is destroyed in
        // Start.
        blueStone.transform.parent = transform.parent;
        // Expects the stone prefab's first child to carry CollectibleTurn.
        blueStone.transform.GetChild(DefaultValues.ZERO).GetComponent<CollectibleTurn>().canHover = hover;

        if (generationType == GenerationType.Point)
        {
            // Point clones report a triple collect when they are picked up.
            blueStone.GetComponent<BlueStoneCollect>().trippleCollect = true;
        }
    }
}
