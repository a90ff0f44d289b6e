// Stand-ins for Unity's Screen, SleepTimeout, QualitySettings, RenderSettings, SystemInfo and
// SystemLanguage: plain state, with the device facts (screen size, core count, language) set by the host.
using UnityEngine.Hosting;

namespace UnityEngine
{
	public sealed class Screen
	{
		internal static int sleep = SleepTimeout.SystemSetting;
		public static int width { get { return Engine.ScreenWidth; } }
		public static int height { get { return Engine.ScreenHeight; } }
		public static int sleepTimeout { get { return sleep; } set { sleep = value; } }
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public sealed class QualitySettings
	{
		internal static int level;
		/// <summary>
		/// applyExpensiveChanges is ignored and the index is kept as given, while Unity applies
		/// that level's quality settings.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	public sealed class RenderSettings
	{
		public static bool fog;
		public static Color fogColor;
		public static float fogStartDistance, fogEndDistance;

		static RenderSettings() { Reset(); }

		internal static void Reset()
		{
			fog = false;
			fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
			fogStartDistance = 0f;
			fogEndDistance = 300f;
		}
	}

	public sealed class SystemInfo
	{
		public static int processorCount { get { return Engine.ProcessorCount; } }
	}

	public enum SystemLanguage { English, French, German, Italian, Portuguese, Spanish, Turkish }
}
