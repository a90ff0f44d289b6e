/*
 * Draws a blue wire sphere of radius 0.5 at this object's position in debug builds.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour
{

    private void OnDrawGizmos()
    {
		if (Debug.isDebugBuild)
		{
			Gizmos.color = Color.blue;
			Gizmos.DrawWireSphere(transform.position, 0.5F);
		}
    }

}
