// Stand-in for Unity's Application: level loading at the end of the frame (Engine does the load),
// quitting (the host's loop ends), the system language the host sets, the target frame rate.
using UnityEngine.Hosting;

namespace UnityEngine
{
	public sealed class Application
	{
		internal static int frameRate = -1;

		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void OpenURL(string url) { Engine.OpenedURL = url; }
		public static void Quit() { Engine.QuitRequested = true; }
		public static bool isEditor { get { return false; } }
		public static string loadedLevelName { get { return Engine.level; } }
		public static SystemLanguage systemLanguage { get { return Engine.Language; } }
		public static int targetFrameRate { get { return frameRate; } set { frameRate = value; } }
	}
}
