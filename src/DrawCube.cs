/*
 * Fills the collider's world-space bounding box with a gizmo in debug builds. It uses the color
 * and the two opacities inherited from GizmoColor.
 */
using UnityEngine;

public class DrawCube : GizmoColor {
	void OnDrawGizmos(){
		if (Debug.isDebugBuild) {
			// Multiplying by (1,1,1,opacity) keeps RGB and scales alpha, so alpha 1 with
			// onDrawOpacity 0.3 gives 0.3.
			Gizmos.color = FindColor (color) * new Color (1f, 1f, 1f, onDrawOpacity);
			Gizmos.DrawCube (collider.bounds.center, collider.bounds.size);		
		}
	}

	void OnDrawGizmosSelected(){
		if (Debug.isDebugBuild) {
			Gizmos.color = FindColor (color) * new Color (1f, 1f, 1f, onSelectedOpacity);
			Gizmos.DrawCube (collider.bounds.center, collider.bounds.size);		
		}
	}
}
