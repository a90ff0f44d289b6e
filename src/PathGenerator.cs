using UnityEngine;

/// <summary>
/// Path Generator using either Bezier or Spline.
/// </summary>
public class PathGenerator : MonoBehaviour
{

    public enum CurveType
    {
        Bezier,
        Spline
    }

    /// <summary>
    /// Generate number of points on the top of basic waypoints (used by main moving script).
    /// </summary>
    public int numberOfPoints;

    /// <summary>
    /// List of points generated.
    /// </summary>
    [HideInInspector]
    public Vector3[] allPoints;

    /// <summary>
    /// Type of curve drawn between waypoints.
    /// </summary>
    public CurveType curveType;

    /// <summary>
    /// To know the start point of the path.
    /// </summary>
    [HideInInspector]
    public Vector3 startPoint;

    public bool drawGizmos = true;

    /// <summary>
    /// Internal use only.
    /// </summary>
    private Transform[] controlPoints;


    /// <summary>    
    /// Set the points before Start.
    /// </summary>
    private void Awake()
    {
        // Get Waypoints.
        controlPoints = GetTransforms();

        // Creates array of all points by multiplying number of points by number of way points.
        allPoints = new Vector3[(controlPoints.Length - 1) * numberOfPoints];

        // Calls for Bezier Curve Generator
        if (curveType == CurveType.Bezier)
        {
            Bezier();
        }
        else if (curveType == CurveType.Spline)
        {
            Spline();
        }

        // Get the start point position.        
        GetTransforms();
        startPoint = controlPoints[0].position;
    }

    private void OnDrawGizmos()
    {
		if (Debug.isDebugBuild && drawGizmos)
		{
			// Get Waypoints.
			controlPoints = GetTransforms();
	
			// Lines between each points on the curve.
			for (int i = 0; i < allPoints.Length - 1; i++)
			{
				// Lines style for editor.
				Gizmos.color = Color.white;
				Gizmos.DrawLine(allPoints[i], allPoints[i + 1]);
				Gizmos.color = Color.red;
				Gizmos.DrawSphere(allPoints[i], 0.5f);
			}
	
			// Creates array of all points by multiplying number of points by number of way points.
			allPoints = new Vector3[(controlPoints.Length - 1) * numberOfPoints];
	
			// Calls for Bezier Curve Generator
			if (curveType == CurveType.Bezier)
			{
				Bezier();
			}
			else if (curveType == CurveType.Spline)
			{
				Spline();
			}
		}
    }

    /// <summary>
    /// Gets all transforms of the controlled points
    /// </summary>
    Transform[] GetTransforms()
    {
        return GetChildExtension.GetChildsByComponent(transform.parent, "Waypoint");
    }

    /// <summary>
    /// Bezier Curve function
    /// </summary>
    void Bezier()
    {
        Vector3 a, b, c, d;
        for (int i = 0; i < controlPoints.Length - 1; i++)
        {
            if (controlPoints[i] == null || controlPoints[i + 1] == null
                || (i > 0 && controlPoints[i - 1] == null)
                || (i < controlPoints.Length - 2 && controlPoints[i + 2] == null))
            {
                return;
            }
            a = controlPoints[i].position;
            b = controlPoints[i + 1].position;

            if (i > 0)
            {
                c = 0.5f * (controlPoints[i + 1].position - controlPoints[i - 1].position);
            }
            else
            {
                c = controlPoints[i + 1].position - controlPoints[i].position;
            }

            if (i < controlPoints.Length - 2)
            {
                d = 0.5f * (controlPoints[i + 2].position - controlPoints[i].position);
            }
            else
            {
                d = controlPoints[i + 1].position - controlPoints[i].position;
            }

            Vector3 curvePosition;
            float t;

            float divs = 1f / numberOfPoints;

            if (i == controlPoints.Length - 2 && numberOfPoints > 1)    // If at the last waypoint, make last divided value (the moving point) match to the last waypoint.
            {
                divs = 1f / (numberOfPoints - 1f);
            }

            for (int j = 0; j < numberOfPoints; j++)
            {
                t = j * divs;
                curvePosition = (2 * t * t * t - 3 * t * t + 1) * a + (t * t * t - 2 * t * t + t) * c + (-2 * t * t * t + 3 * t * t) * b + (t * t * t - t * t) * d;
                allPoints[j + i * numberOfPoints] = curvePosition;
            }
        }
    }

    void Spline()
    {
        Vector3 a = Vector3.zero, b = Vector3.zero, c = Vector3.zero;

        for (int i = 0; i < controlPoints.Length - 1; i++)
        {
            if (controlPoints[i] == null || controlPoints[i + 1] == null
                || (i > 0 && controlPoints[i - 1] == null)
                || (i < controlPoints.Length - 2 && controlPoints[i + 2] == null))
            {
                return;
            }
            b = controlPoints[i + 1].position;

            if (i > 0)
            {
                a = 0.5f * (controlPoints[i].position + controlPoints[i + 1].position);
            }
            else
            {
                a = 0.5f * (controlPoints[i].position + controlPoints[i].position);
            }

            if (i < controlPoints.Length - 1)
            {
                b = controlPoints[i + 1].position;
            }
            else
            {
                b = controlPoints[i].position;
            }

            if (i < controlPoints.Length - 2)
            {
                c = 0.5f * (controlPoints[i + 1].position + controlPoints[i + 2].position);
            }
            else if (i < controlPoints.Length - 1)
            {
                c = 0.5f * (controlPoints[i + 1].position + controlPoints[i + 1].position);
            }

            Vector3 curvePosition;
            float t;

            float divs = 1f / numberOfPoints;

            if (i == controlPoints.Length - 2 && numberOfPoints > 1)    // If at the last waypoint, make last divided value (the moving point) match to the last waypoint.
            {
                divs = 1f / (numberOfPoints - 1f);
            }

            for (int j = 0; j < numberOfPoints; j++)
            {
                t = j * divs;
                curvePosition = (1 - t) * (1 - t) * a + 2 * (1 - t) * t * b + t * t * c;
                allPoints[j + i * numberOfPoints] = curvePosition;
            }
        }
    }

    /// <summary>
    /// Calculate the total length of the path.
    /// </summary>
    public float TotalLength()
    {
        float length = 0;
        for (int i = 0; i < allPoints.Length - 1; i++)
        {
            length += Vector3.Distance(allPoints[i], allPoints[i + 1]);
        }
        return length;
    }
    
    /// <summary>
    /// Calculate Distance between begining and end of path.
    /// </summary>
    public float BaseDistance()
    {
        Vector3 positionStart = controlPoints[0].position;
        Vector3 positionEnd = controlPoints[controlPoints.Length - 1].position;

        return Vector3.Distance(positionStart, positionEnd);
    }
}
