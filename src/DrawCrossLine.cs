/*
 * Draws a yellow three-axis cross as an editor gizmo at the object's position, along world axes
 * and ignoring rotation.
 */
using UnityEngine;

public class DrawCrossLine : MonoBehaviour
{
    public float globalSize = 1;

    /// <summary>
    /// Half-length offsets, applied on both sides and scaled by globalSize; for example, globalSize
    /// 2 spans -1 to +1 on each axis.
    /// </summary>
    private Vector3 _xOffset = new Vector3(0.5f, 0, 0);
    private Vector3 _yOffset = new Vector3(0, 0.5f, 0);
    private Vector3 _zOffset = new Vector3(0, 0, 0.5f);

    void OnDrawGizmos()
    {
        // Draws nothing unless Debug.isDebugBuild is true.
        if (Debug.isDebugBuild)
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawLine(transform.position - _xOffset * globalSize, transform.position + _xOffset * globalSize);
            Gizmos.DrawLine(transform.position - _yOffset * globalSize, transform.position + _yOffset * globalSize);
            Gizmos.DrawLine(transform.position - _zOffset * globalSize, transform.position + _zOffset * globalSize);
        }
    }

}
