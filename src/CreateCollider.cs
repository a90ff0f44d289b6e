/*
 * Builds a flat, strip-shaped mesh collider from the child points of a sibling named
 * _PointTransformRoot, widening each point into a pair of vertices at minus and plus width on z.
 * SetComponents computes the vertices and triangles. Awake runs it before Start destroys the point
 * objects, and the editor gizmo reruns it to draw the strip's edges.
 */
using UnityEngine;

public class CreateCollider : MonoBehaviour {

	public float 	width = 8;
	public bool 	drawWire;
	
	private Vector3[] 		newVertices;
	private int[] 			newTriangles;
	private int 			triangleCount;
	private Transform 		_pointTransformRoot;
	private Transform[] 	_sortedTransform;
	
	void Awake () {
		SetComponents();
	}
	
	void OnDrawGizmos () {
		
		if (Debug.isDebugBuild && drawWire) {
			// Rerun on every gizmo draw so moved points or a changed width show up at once.
			SetComponents();
			for (var i = 1; i < newVertices.Length; i++) {
				if (i == 1) {
					// Joins each vertex to the one before it and, from the third on, to the one
					// two back, tracing the strip's edges and diagonals.
					Gizmos.DrawLine(newVertices[i], newVertices[i-1]);
				}
				else {
					Gizmos.DrawLine(newVertices[i], newVertices[i-1]);
					Gizmos.DrawLine(newVertices[i], newVertices[i-2]);
				}
			}	
		}
	}
	
	void Start() {
		// first pass to remove point transforms
		for (var i = 0; i < _sortedTransform.Length; i++) {
			// The vertex positions were already read in Awake, so removing the point objects here
			// leaves the mesh data intact.
			Destroy(_sortedTransform[i].gameObject);
		}
		
		// Create Mesh and assign position
		GameObject go = new GameObject("MeshColliderObject");
		go.transform.parent = _pointTransformRoot;
		Mesh mesh = new Mesh();
		MeshCollider meshCollider = go.AddComponent<MeshCollider>();
		mesh.vertices = newVertices;
		mesh.triangles = newTriangles;
		meshCollider.sharedMesh = mesh;
	}
	
	void SetComponents () {
		_pointTransformRoot = transform.parent.FindChild("_PointTransformRoot");
		_sortedTransform = _pointTransformRoot.GetChildsByName();

		// Count how many level points to populate the arrays
		newVertices = new Vector3[_pointTransformRoot.childCount * 2];
		// N points give 2N vertices and 2(N-1) triangles; a single point gives vertices but no
		// triangles.
		triangleCount = (_pointTransformRoot.childCount - 1) * 2;
		newTriangles = new int[triangleCount * 3];
		
		for(int i = 0; i < newVertices.Length; i += 2) {
			newVertices[i] 		= _sortedTransform[i / 2].localPosition + new Vector3(0, 0, -width);
			newVertices[i + 1] 	= _sortedTransform[i / 2].localPosition + new Vector3(0, 0, width);
		}
		
		for(int i = 0; i < triangleCount; i++) {
			// Even triangles take (i, i+1, i+2) and odd ones (i, i+2, i+1), so all share one
			// winding. Example with three points: (0,1,2), (1,3,2), (2,3,4), (3,5,4).
			if (i == 0 || i % 2 == 0) {
				newTriangles[i * 3] 		= i;
				newTriangles[i * 3 + 1] 	= i + 1; 
				newTriangles[i * 3 + 2] 	= i + 2;
			}
			else if (i == 1 || i % 2 > 0) {
				newTriangles[i * 3] 		= i;
				newTriangles[i * 3 + 1] 	= i + 2; 
				newTriangles[i * 3 + 2] 	= i + 1;
			}
		}
	}
}
