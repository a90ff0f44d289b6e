// Stand-in for Unity's Camera, Skybox, Projector, GUIText and Gizmos: nothing is drawn. A camera keeps
// its settings and maps screen points to the world from its transform, its size or field of view and the
// Screen; gizmo draws are recorded as lines of text in Gizmos.Drawn for the host to read.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, orthographicSize = 5f;
		public bool orthographic;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

		// The first enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		public float aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }

		// x, y in pixels, z the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfH = orthographic ? orthographicSize : position.z * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			float nx = Screen.width > 0 ? position.x / Screen.width * 2f - 1f : 0f, ny = Screen.height > 0 ? position.y / Screen.height * 2f - 1f : 0f;
			Transform t = transform;
			return t.position + t.forward * position.z + t.right * (nx * halfH * aspect) + t.up * (ny * halfH);
		}
	}

	public class Skybox : Behaviour
	{
		public Material material;
	}

	public class Projector : Behaviour
	{
		public float nearClipPlane = 0.1f, orthoGraphicSize = 10f;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
		public Vector2 pixelOffset;
	}

	public sealed class Gizmos
	{
		public static Color color = Color.white;
		// Each draw as "Kind (x, y, z) ... color (r, g, b, a)"; emptied by a fresh engine.
		public static readonly List<string> Drawn = new List<string>();

		static string V(Vector3 v) { return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", v.x, v.y, v.z); }
		static void Add(string kind, string args) { Drawn.Add(string.Format(CultureInfo.InvariantCulture, "{0} {1} color ({2:0.##}, {3:0.##}, {4:0.##}, {5:0.##})", kind, args, color.r, color.g, color.b, color.a)); }

		public static void DrawLine(Vector3 from, Vector3 to) { Add("Line", V(from) + " " + V(to)); }
		public static void DrawCube(Vector3 center, Vector3 size) { Add("Cube", V(center) + " " + V(size)); }
		public static void DrawWireCube(Vector3 center, Vector3 size) { Add("WireCube", V(center) + " " + V(size)); }
		public static void DrawSphere(Vector3 center, float radius) { Add("Sphere", V(center) + " " + radius.ToString("0.##", CultureInfo.InvariantCulture)); }
		public static void DrawWireSphere(Vector3 center, float radius) { Add("WireSphere", V(center) + " " + radius.ToString("0.##", CultureInfo.InvariantCulture)); }
	}
}
