/*
 * Draws a wire sphere gizmo of the set radius and color at the object's position in debug builds.
 * The radius defaults to 0.
 */
using UnityEngine;

public class DrawWireSphere : MonoBehaviour
{
    public float radius = 0;
    public Color color=Color.white;

    void OnDrawGizmos()
    {
        if (Debug.isDebugBuild)
        {
            Gizmos.color = color;
            Gizmos.DrawWireSphere(transform.position, radius);
        }
    }
}
