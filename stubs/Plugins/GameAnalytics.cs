// Stand-in for the GameAnalytics plugin (GA.API.Design.NewEvent): each design event is recorded in
// GA_Design.Events with its value or position and printed.
using System.Collections.Generic;
using UnityEngine;

public class GA
{
	public static GA_API API = new GA_API();

	public class GA_API
	{
		public GA_Design Design = new GA_Design();
	}
}

public class GA_Design
{
	static readonly List<(string name, float? value, Vector3? position)> events = new List<(string, float?, Vector3?)>();

	public static IReadOnlyList<(string name, float? value, Vector3? position)> Events { get { return events; } }

	internal static void Reset()
	{
		events.Clear();
	}

	public void NewEvent(string eventName) { Record(eventName, null, null); }
	public void NewEvent(string eventName, float eventValue) { Record(eventName, eventValue, null); }
	public void NewEvent(string eventName, Vector3 trackPosition) { Record(eventName, null, trackPosition); }

	/// <summary>
	/// This stub only keeps and logs events; the real GameAnalytics plugin sends them to its
	/// service.
	/// </summary>
	static void Record(string name, float? value, Vector3? position)
	{
		events.Add((name, value, position));
		Debug.Log("GA event " + name + (value.HasValue ? " " + value.Value : "") + (position.HasValue ? " at " + position.Value : ""));
	}
}
