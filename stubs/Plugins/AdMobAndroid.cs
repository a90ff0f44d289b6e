// Stand-in for the AdMob Android ads plugin (AdMobAndroid, AdMobAndroidManager): requestInterstital makes an
// interstitial ready; displayInterstital shows the ready one (its unit id recorded in Shown), which is used up
// and dismissed at once (interstitialDismissingScreenEvent); with none ready it raises
// interstitialFailedToReceiveAdEvent.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdMobAndroid
{
	static string readyUnit;
	static readonly List<string> shown = new List<string>();

	public static string PublisherId { get; private set; }
	public static IReadOnlyList<string> Shown { get { return shown; } }

	internal static void Reset()
	{
		readyUnit = null;
		shown.Clear();
		PublisherId = null;
	}

	public static void init(string publisherId)
	{
		PublisherId = publisherId;
	}

	public static void requestInterstital(string interstitialUnitId)
	{
		readyUnit = interstitialUnitId;
	}

	public static bool isInterstitalReady()
	{
		return readyUnit != null;
	}

	public static void displayInterstital()
	{
		if (readyUnit == null) {
			AdMobAndroidManager.RaiseFailed("no interstitial loaded");
			return;
		}
		shown.Add(readyUnit);
		Debug.Log("AdMob interstitial shown: " + readyUnit);
		readyUnit = null;
		AdMobAndroidManager.RaiseDismissing();
	}
}

public class AdMobAndroidManager
{
	public static event Action interstitialDismissingScreenEvent;
	public static event Action<string> interstitialFailedToReceiveAdEvent;

	internal static void RaiseDismissing() { if (interstitialDismissingScreenEvent != null) interstitialDismissingScreenEvent(); }
	internal static void RaiseFailed(string error) { if (interstitialFailedToReceiveAdEvent != null) interstitialFailedToReceiveAdEvent(error); }
}
