// Stand-in for the Vungle Android video ads plugin (VungleAndroid, VungleAdOrientation). The game never asks for a
// video to be cached; it only asks whether one is available: init caches a video, and playModalAd plays it (counted
// in VideosPlayed) while the next one is cached at once, so a video is available whenever the plugin was
// initialised (the game skips init in ad-free mode) and never before.
using UnityEngine;

public enum VungleAdOrientation { AutoRotate }

public class VungleAndroid
{
	public static string AppId { get; private set; }
	public static bool SoundEnabled { get; private set; }
	public static VungleAdOrientation Orientation { get; private set; }
	public static int VideosPlayed { get; private set; }

	internal static void Reset()
	{
		AppId = null;
		SoundEnabled = false;
		Orientation = VungleAdOrientation.AutoRotate;
		VideosPlayed = 0;
	}

	public static void init(string appId)
	{
		AppId = appId;
	}

	public static void setSoundEnabled(bool isEnabled)
	{
		SoundEnabled = isEnabled;
	}

	public static void setAdOrientation(VungleAdOrientation orientation)
	{
		Orientation = orientation;
	}

	public static bool isVideoAvailable()
	{
		return AppId != null;
	}

	public static void playModalAd()
	{
		if (!isVideoAvailable())
			return;
		VideosPlayed++;
		Debug.Log("Vungle video played");
	}
}
