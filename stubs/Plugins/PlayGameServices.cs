// Stand-in for the Play Game Services plugin (PlayGameServices, GPGManager): authenticate signs a local player
// in. Signed in, unlockAchievement records the achievement in Unlocked and incrementAchievement adds the steps in
// Steps, each raising its success event at once; signed out, each raises its failure event. The local service
// knows no step totals, so an increment never reports an unlock itself. showAchievements prints the records.
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayGameServices
{
	static bool signedIn;
	static readonly List<string> unlocked = new List<string>();
	static readonly Dictionary<string, int> steps = new Dictionary<string, int>();

	public static IReadOnlyList<string> Unlocked { get { return unlocked; } }
	public static IReadOnlyDictionary<string, int> Steps { get { return steps; } }

	internal static void Reset()
	{
		signedIn = false;
		unlocked.Clear();
		steps.Clear();
	}

	public static void authenticate()
	{
		signedIn = true;
		Debug.Log("Game services: local player signed in");
	}

	public static bool isSignedIn()
	{
		return signedIn;
	}

	public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
	{
		if (!signedIn) {
			GPGManager.RaiseUnlockFailed(achievementId, "not signed in");
			return;
		}
		if (!unlocked.Contains(achievementId))
			unlocked.Add(achievementId);
		GPGManager.RaiseUnlockSucceeded(achievementId, true);
	}

	public static void incrementAchievement(string achievementId, int numSteps)
	{
		if (!signedIn) {
			GPGManager.RaiseIncrementFailed(achievementId, "not signed in");
			return;
		}
		int had;
		steps.TryGetValue(achievementId, out had);
		steps[achievementId] = had + numSteps;
		GPGManager.RaiseIncrementSucceeded(achievementId, false);
	}

	public static void showAchievements()
	{
		Debug.Log("Achievements unlocked: " + string.Join(", ", unlocked));
		foreach (KeyValuePair<string, int> s in steps)
			Debug.Log("Achievement " + s.Key + ": " + s.Value + " steps");
	}
}

public class GPGManager
{
	public static event Action<string, string> unlockAchievementFailedEvent;
	public static event Action<string, bool> unlockAchievementSucceededEvent;
	public static event Action<string, string> incrementAchievementFailedEvent;
	public static event Action<string, bool> incrementAchievementSucceededEvent;

	internal static void RaiseUnlockFailed(string id, string error) { if (unlockAchievementFailedEvent != null) unlockAchievementFailedEvent(id, error); }
	internal static void RaiseUnlockSucceeded(string id, bool success) { if (unlockAchievementSucceededEvent != null) unlockAchievementSucceededEvent(id, success); }
	internal static void RaiseIncrementFailed(string id, string error) { if (incrementAchievementFailedEvent != null) incrementAchievementFailedEvent(id, error); }
	internal static void RaiseIncrementSucceeded(string id, bool newlyUnlocked) { if (incrementAchievementSucceededEvent != null) incrementAchievementSucceededEvent(id, newlyUnlocked); }
}
