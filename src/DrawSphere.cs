/*
 * Draws a filled gizmo sphere matching the object's SphereCollider in debug builds. It uses
 * onDrawOpacity normally and onSelectedOpacity while the object is selected.
 */
using UnityEngine;

public class DrawSphere : GizmoColor {
	void OnDrawGizmos(){
		if (Debug.isDebugBuild) {
			Gizmos.color = FindColor (color) * new Color (1f, 1f, 1f, onDrawOpacity);
			// The radius is the collider radius times the local X scale only, so radius 0.5 on
			// scale (4,1,1) draws a sphere of radius 2.
			Gizmos.DrawSphere (transform.position, gameObject.GetComponent<SphereCollider> ().radius*transform.localScale.x);		
		}
	}

	void OnDrawGizmosSelected(){
		if (Debug.isDebugBuild) {
			Gizmos.color = FindColor (color) * new Color (1f, 1f, 1f, onSelectedOpacity);
			Gizmos.DrawSphere (transform.position,  gameObject.GetComponent<SphereCollider> ().radius*transform.localScale.x);		
		}
	}
}
