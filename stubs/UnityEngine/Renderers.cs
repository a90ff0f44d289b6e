// Stand-in for Unity's renderers, Material, Mesh and MeshFilter: nothing is drawn; each keeps its
// settings, a renderer's bounds come from its object's mesh, and a mesh's from its vertices.
using System;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];

		// Normals are not kept: nothing in the stand-in reads them.
		public void RecalculateNormals() { }

		internal void Extent(out Vector3 lo, out Vector3 hi)
		{
			lo = hi = Vector3.zero;
			for (int i = 0; i < vertices.Length; i++)
			{
				lo = i == 0 ? vertices[i] : Vector3.Min(lo, vertices[i]);
				hi = i == 0 ? vertices[i] : Vector3.Max(hi, vertices[i]);
			}
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Renderer : Component
	{
		public bool enabled = true, castShadows = true, receiveShadows = true, useLightProbes;
		public Transform lightProbeAnchor;
		Material mat;
		bool own;

		// As in Unity, the first read gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (!own) { mat = mat == null ? new Material() : new Material { name = mat.name + " (Instance)", color = mat.color, mainTextureOffset = mat.mainTextureOffset }; own = true; }
				return mat;
			}
			set { mat = value; own = true; }
		}

		internal override void ResetCopy() { base.ResetCopy(); own = false; }

		// World box of the object's mesh; a point at the object without one.
		public Bounds bounds
		{
			get
			{
				MeshFilter f = GetComponent<MeshFilter>();
				if (f == null || f.mesh == null) return new Bounds(transform.position, Vector3.zero);
				Vector3 lo, hi, wlo, whi;
				f.mesh.Extent(out lo, out hi);
				transform.WorldBox((lo + hi) * 0.5f, hi - lo, out wlo, out whi);
				return new Bounds((wlo + whi) * 0.5f, whi - wlo);
			}
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[0];
		public float startWidth = 1f, endWidth = 1f;

		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}
}
