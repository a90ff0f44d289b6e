// Stand-in for the Chartboost ads plugin (Chartboost.CBBinding, Chartboost.CBManager): cacheInterstitial makes
// an interstitial ready at its location; showInterstitial shows a ready one (recorded in Shown), which is used up
// and dismissed at once (didDismissInterstitialEvent); showing at a location with none ready raises
// didFailToLoadInterstitialEvent, as does a cache request while the network has no ad to give (set by tests), on
// a later frame, as the native plugin answers after the call returns. As an ad leaves at once, none is ever on
// screen to take a Back press.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Chartboost
{
	public class CBBinding
	{
		static readonly HashSet<string> cached = new HashSet<string>();
		static readonly List<string> shown = new List<string>();

		public static string AppId { get; private set; }
		public static bool Paused { get; private set; }
		public static IReadOnlyList<string> Shown { get { return shown; } }	// locations, in order
		internal static bool noFill;

		internal static void Reset()
		{
			cached.Clear();
			shown.Clear();
			AppId = null;
			Paused = false;
			noFill = false;
		}

		public static void init(string appId, string appSignature)
		{
			AppId = appId;
		}

		public static void cacheInterstitial(string location)
		{
			if (noFill) {
				CBManager.Answer(() => CBManager.RaiseFailToLoad(location, CBManager.CBImpressionError.NoAdFound));
				return;
			}
			cached.Add(location);
		}

		public static bool hasCachedInterstitial(string location)
		{
			return cached.Contains(location);
		}

		public static void showInterstitial(string location)
		{
			if (!cached.Remove(location)) {
				CBManager.RaiseFailToLoad(location, CBManager.CBImpressionError.NoAdFound);
				return;
			}
			shown.Add(location);
			Debug.Log("Chartboost interstitial shown at " + location);
			CBManager.RaiseDismiss(location);
		}

		public static bool onBackPressed()
		{
			return false;
		}

		public static void pause(bool paused)
		{
			Paused = paused;
		}
	}

	public class CBManager : PluginManager<CBManager>
	{
		public enum CBImpressionError { NoAdFound }
		public static event Action<string> didDismissInterstitialEvent;
		public static event Action<string, CBImpressionError> didFailToLoadInterstitialEvent;

		internal static void RaiseDismiss(string location) { if (didDismissInterstitialEvent != null) didDismissInterstitialEvent(location); }
		internal static void RaiseFailToLoad(string location, CBImpressionError error) { if (didFailToLoadInterstitialEvent != null) didFailToLoadInterstitialEvent(location, error); }
	}
}
