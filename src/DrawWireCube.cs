/*
 * Outlines the collider's world-space bounding box as a wire gizmo in debug builds. Alpha is
 * scaled by onDrawOpacity, or by onSelectedOpacity while the object is selected.
 */
using UnityEngine;

public class DrawWireCube : GizmoColor {
	void OnDrawGizmos(){
		if (Debug.isDebugBuild) {
			Gizmos.color = FindColor (color) * new Color (1f, 1f, 1f, onDrawOpacity);
			Gizmos.DrawWireCube (collider.bounds.center, collider.bounds.size);		
		}
	}

	void OnDrawGizmosSelected(){
		if (Debug.isDebugBuild) {
			Gizmos.color = FindColor (color) * new Color (1f, 1f, 1f, onSelectedOpacity);
			Gizmos.DrawWireCube (collider.bounds.center, collider.bounds.size);		
		}
	}
}
