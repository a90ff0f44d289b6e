/*
 * Builds a tube mesh around a line of points, each with its own radius. SetPoints replaces the
 * points and adds a zero-radius cap point at each end. LateUpdate then moves the mesh vertices
 * every frame. Triangles, normals and UVs are built only on the first pass, or again when the
 * number of points changes.
 */
using UnityEngine;

public class TubeRenderer: MonoBehaviour {
	public TubeVertex[] tubeVertex;
	private Vector3[] _crossPoints;
	private int _lastCrossSegments;
	private Mesh _mesh;
	private bool _calculated;
	public Material material;
	public int crossSegments;
	public bool useLightProbes;
	public Transform anchorOverride;
	
	void Start(){
		MeshFilter filter = gameObject.AddComponent<MeshFilter>();
		MeshRenderer meshRenderer = gameObject.AddComponent<MeshRenderer>();
		_mesh = new Mesh();
		meshRenderer.material = material;
		filter.mesh = _mesh;

		if (useLightProbes) {
			meshRenderer.useLightProbes = true;

			if(anchorOverride != null){
				meshRenderer.lightProbeAnchor = anchorOverride;
			}
		}
	}
	
	void LateUpdate () {
		CreateMesh ();
	}
	
	private Vector3[] _meshVertices;
	private Vector2[] _uvs;
	private int[] _tris;
	private int[] _lastVertices;
	private int[] _theseVertices;
	private Quaternion _rotation;
	private int _p;

	private void CreateMesh () {
		if (!_calculated) {
			// The unit-circle cross-section is rebuilt only when crossSegments changes; with 6
			// segments its points sit 60 degrees apart.
			if (crossSegments != _lastCrossSegments) {
				_crossPoints = new Vector3[crossSegments];
				float t = (2 * Mathf.PI) / crossSegments;
				for (int i = 0; i < crossSegments; i++) {
					_crossPoints[i] = new Vector3(Mathf.Cos(t * i), Mathf.Sin(t * i), 0);
				}
				_lastCrossSegments = crossSegments;
			}
			_meshVertices = new Vector3[tubeVertex.Length * crossSegments];
			_uvs = new Vector2[tubeVertex.Length * crossSegments];
			_tris = new int[tubeVertex.Length * crossSegments * 6];
			_lastVertices = new int[crossSegments];
			_theseVertices = new int[crossSegments];
			_rotation = new Quaternion();
		}
		for (_p = 0; _p < tubeVertex.Length; _p++) {
			if (_p < tubeVertex.Length - 1) {
				// Each ring faces the next point; the last ring has none, so it keeps the previous
				// ring's rotation.
				_rotation = Quaternion.FromToRotation(Vector3.forward, tubeVertex[_p + 1].point - tubeVertex[_p].point);
			}
			for (int i = 0; i < crossSegments; i++) {
				int q = _p * crossSegments + i;
				// Index is ring*crossSegments+i, so with 6 segments ring 2, point 3 is vertex 15;
				// zero-radius end rings close the tube to a point.
				_meshVertices[q] = tubeVertex[_p].point + _rotation * _crossPoints[i] * tubeVertex[_p].radius;
				_uvs[q] = new Vector2((0f + i) / crossSegments, (0f + _p) / tubeVertex.Length);
	
				_lastVertices[i] = _theseVertices[i];
				_theseVertices[i] = _p * crossSegments + i;
			}
			// Joins each ring to the one before it with two triangles per side, wrapping side i+1
			// back to 0; ring 0 has no previous ring and adds none.
			if (!_calculated && _p > 0) {
				for (int i = 0; i < crossSegments; i++) {
					int q = (_p * crossSegments + i) * 6;
					_tris[q] = _lastVertices[i];
					_tris[q + 1] = _lastVertices[(i + 1) % crossSegments];
					_tris[q + 2] = _theseVertices[i];
					_tris[q + 3] = _tris[q + 2];
					_tris[q + 4] = _tris[q + 1];
					_tris[q + 5] = _theseVertices[(i + 1) % crossSegments];
				}
			}
		}
		_mesh.vertices = _meshVertices;
		if (!_calculated) {
			_mesh.triangles = _tris;
			_mesh.RecalculateNormals();
			_mesh.uv = _uvs;
		}
		_calculated = true;
	}

	void Reset(){
		tubeVertex = new TubeVertex[2]{new TubeVertex(Vector3.zero, 1), new TubeVertex(new Vector3(1,0,0), 1)};
	}
	
	// Set the points
	public void SetPoints(Vector3[] points, float radius){
		// With fewer than two points there is no end direction for the caps, so the call is
		// ignored.
		if (points.Length < 2) {
			return;
		}
		// A new number of points needs new mesh arrays.
		_calculated = _calculated && tubeVertex.Length == points.Length + 2;
		tubeVertex = new TubeVertex[points.Length + 2];
		
		// Caps extend 2% of the end segment beyond each end; points (0,0,0) and (0,-1,0) put the
		// first cap at (0,0.02,0).
		Vector3 posShift = (points [0] - points [1]) * 0.02f;
		tubeVertex [0] = new TubeVertex (posShift + points [0], 0);
		
		Vector3 posShift2 = (points [points.Length - 1] - points [points.Length - 2]) * 0.02f;
		tubeVertex [tubeVertex.Length - 1] = new TubeVertex (posShift2 + points [points.Length - 1], 0);
		
		for (int i = 0; i < points.Length; i++) {
			tubeVertex [i + 1] = new TubeVertex (points [i], radius);
		}	
	}

}

public class TubeVertex{
	public Vector3 point = Vector3.zero;
	public float radius = 1f;
	public TubeVertex(Vector3 pt, float r){
		point = pt;
		radius = r;
	}
}
