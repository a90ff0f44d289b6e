// Stand-in for Unity's Debug: messages to the console (Engine.Quiet silences them); drawing lines and
// breaking are editor tools and do nothing here. A host that asks for gizmos runs as a development build.
using System;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public sealed class Debug
	{
		public static bool isDebugBuild { get { return Engine.DrawGizmos; } }
		public static void Log(object message) { if (!Engine.Quiet) Console.WriteLine(message); }
		public static void LogError(object message) { if (!Engine.Quiet) Console.Error.WriteLine("Error: " + message); }
		public static void Break() { }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
