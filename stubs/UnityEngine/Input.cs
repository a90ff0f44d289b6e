// Stand-in for Unity's Input, KeyCode, Touch and TouchPhase: buttons, keys and the mouse button are
// pressed and released by the host (HostInput) between frames; Down and Up hold for that one frame.
using System.Collections.Generic;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public sealed class Input
	{
		sealed class State { internal bool held; internal int down = -1, up = -1; }

		static readonly Dictionary<object, State> states = new Dictionary<object, State>();
		internal static List<KeyValuePair<object, bool>> pending = new List<KeyValuePair<object, bool>>();
		internal static readonly List<object> releaseNext = new List<object>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static string[] joysticks = new string[0];
		internal static Touch[] touches = new Touch[0];
		internal static Vector3 mouse;

		internal static void Clear()
		{
			states.Clear(); pending.Clear(); releaseNext.Clear(); axes.Clear();
			joysticks = new string[0]; touches = new Touch[0]; mouse = new Vector3(0f, 0f, 0f);
		}

		// At the start of a frame: what the host pressed or released since the last frame takes effect.
		internal static void BeginFrame()
		{
			List<KeyValuePair<object, bool>> now = pending;
			pending = new List<KeyValuePair<object, bool>>();
			foreach (object key in releaseNext) pending.Add(new KeyValuePair<object, bool>(key, false));
			releaseNext.Clear();
			foreach (KeyValuePair<object, bool> e in now)
			{
				State s = Get(e.Key);
				if (e.Value && !s.held) { s.held = true; s.down = Engine.frame; }
				else if (!e.Value && s.held) { s.held = false; s.up = Engine.frame; }
			}
		}

		static State Get(object key)
		{
			State s;
			if (!states.TryGetValue(key, out s)) states[key] = s = new State();
			return s;
		}

		/// <summary>
		/// An axis the host never set reads 0, and a set value comes back unsmoothed; Unity throws
		/// for an axis missing from the Input Manager and smooths GetAxis.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
		/// <summary>
		/// Any button name works here and reads false until pressed; Unity throws for a button
		/// missing from the Input Manager.
		/// </summary>
		public static bool GetButton(string buttonName) { return Get(buttonName).held; }
		public static bool GetButtonDown(string buttonName) { return Get(buttonName).down == Engine.frame; }
		public static bool GetButtonUp(string buttonName) { return Get(buttonName).up == Engine.frame; }
		public static bool GetKeyDown(KeyCode key) { return Get(key).down == Engine.frame; }
		public static bool GetKeyUp(KeyCode key) { return Get(key).up == Engine.frame; }
		public static bool GetMouseButton(int button) { return Get(button).held; }
		public static bool GetMouseButtonDown(int button) { return Get(button).down == Engine.frame; }
		public static string[] GetJoystickNames() { return (string[])joysticks.Clone(); }
		public static Vector3 mousePosition { get { return mouse; } }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public enum KeyCode { Escape = 27, E = 101, Q = 113, R = 114, W = 119 }

	public enum TouchPhase { Began, Moved, Ended = 3, Canceled }

	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
	}
}
