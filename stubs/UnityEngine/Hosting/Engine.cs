// Host-facing part of the engine stand-in (not Unity API): runs frames as Unity's player loop does,
// builds scenes through the host's builders, makes prefabs, sets input and device facts, starts afresh.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine.Hosting
{
	public static class Engine
	{
		public static float FixedStep = 1f / 60f;
		internal static bool building;
		public static string PrefsFile;
		public static bool DrawGizmos;                  // also makes Debug.isDebugBuild true, as in the editor
		public static bool Quiet;                       // silences Debug output and logged exceptions
		public static int ScreenWidth = 1280, ScreenHeight = 720;
		public static int ProcessorCount = Environment.ProcessorCount;
		public static SystemLanguage Language = SystemLanguage.English;
		public static string OpenedURL;                 // last Application.OpenURL
		public static readonly List<Exception> Exceptions = new List<Exception>();   // thrown by scripts, logged and passed over
		public static bool QuitRequested { get; internal set; }
		public static event Action<string> SceneLoaded;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Invoke> invokes = new List<Invoke>();
		static readonly HashSet<Component> visible = new HashSet<Component>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> sceneOrder = new List<string>();
		internal static int frame, fixedSteps;
		internal static double time, realtime, fixedTime;
		internal static float delta, timeScale = 1f;
		internal static bool inFixed;
		internal static string level = "", pendingLevel;

		internal sealed class Invoke { internal MonoBehaviour owner; internal string method; internal float next, rate; }

		public static void RegisterScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
			scenes[name] = build;
		}

		// A GameObject that is not in the scene; objects parented under it are prefab parts too.
		public static GameObject MakePrefab(string name) { return new GameObject(name, true); }

		public static void Reset()
		{
			string prefs = PrefsFile;
			PrefsFile = null;   // what the old scene writes as it goes down is not kept
			foreach (GameObject go in GameObject.AllInScene()) if (go.tr.parentT == null) DestroyNow(go);
			PrefsFile = prefs;
			foreach (GameObject go in objects)   // made while the scene went down
			{
				foreach (Component c in go.comps) c.destroyed = true;
				go.destroyed = true;
			}
			objects.Clear(); destroys.Clear(); routines.Clear(); invokes.Clear(); visible.Clear(); Exceptions.Clear();
			frame = fixedSteps = 0;
			time = realtime = fixedTime = 0;
			delta = 0f; timeScale = 1f; inFixed = false;
			level = ""; pendingLevel = null; OpenedURL = null; QuitRequested = false;
			ScreenWidth = 1280; ScreenHeight = 720; ProcessorCount = Environment.ProcessorCount; Language = SystemLanguage.English;
			Screen.sleep = SleepTimeout.SystemSetting;
			QualitySettings.level = 0;
			Application.frameRate = -1;
			RenderSettings.Reset();
			Input.Clear();
			PlayerPrefs.Load();
			Resources.cache.Clear();
			// layer names from the project's settings ("User Layer 9: ClimbUpDown")
			string layers = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset");
			if (File.Exists(layers))
				foreach (string line in File.ReadAllLines(layers))
				{
					int at = line.IndexOf("Layer "), colon = line.IndexOf(':'), n;
					if (at >= 0 && colon > at && int.TryParse(line.Substring(at + 6, colon - at - 6), out n) && n >= 0 && n < 32)
						LayerMask.LayerNames[n] = line.Substring(colon + 1).Trim();
				}
			Physics.ResetWorld();
			Random.Reseed(0);
			// the plugin stand-ins' records and readiness
			global::GoogleIAB.Reset(); global::Chartboost.CBBinding.Reset(); global::AdMobAndroid.Reset();
			global::VungleAndroid.Reset(); global::PlayGameServices.Reset(); global::GA_Design.Reset();
		}

		// Loads a scene now: destroys the roots not kept by DontDestroyOnLoad, builds the scene, sends OnLevelWasLoaded.
		public static void LoadScene(string name)
		{
			pendingLevel = null;
			foreach (GameObject go in GameObject.AllInScene()) if (go.tr.parentT == null && !go.keep) DestroyNow(go);
			level = name;
			Action build;
			if (scenes.TryGetValue(name, out build))
			{
				building = true;   // as Unity loads a scene: every object exists before the first Awake
				try { build(); } finally { building = false; }
				foreach (GameObject go in objects.ToArray()) if (go.tr.parentT == null) go.Refresh();
			}
			else Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			int index = sceneOrder.IndexOf(name);
			foreach (MonoBehaviour b in Live(false)) b.Call("OnLevelWasLoaded", index);
			if (SceneLoaded != null) SceneLoaded(name);
		}

		public static void SetApplicationPaused(bool paused)
		{
			foreach (MonoBehaviour b in Live(false)) b.Call("OnApplicationPause", paused);
		}

		public static void Run(float seconds)
		{
			int n = (int)Math.Round(seconds / FixedStep);
			for (int i = 0; i < n && !QuitRequested; i++) Step();
		}

		public static bool RunUntil(Func<bool> done, float maxSeconds)
		{
			for (int i = (int)Math.Round(maxSeconds / FixedStep); i > 0 && !QuitRequested; i--)
			{
				if (done()) return true;
				Step();
			}
			return done();
		}

		// One frame: input edges, Start, fixed steps (FixedUpdate, physics, WaitForFixedUpdate), Update,
		// invokes and coroutines, LateUpdate, rendering messages, gizmos, WaitForEndOfFrame, then
		// pending destroys and a pending level load.
		public static void Step()
		{
			frame++;
			realtime += FixedStep;
			delta = FixedStep * timeScale;
			time += delta;
			Input.BeginFrame();
			RunStarts();
			while (fixedTime + FixedStep <= time + 1e-9)
			{
				fixedTime += FixedStep;
				inFixed = true;
				try
				{
					foreach (MonoBehaviour b in Live(true)) if (Ready(b)) b.Call("FixedUpdate");
					Physics.FixedStep(FixedStep);
					fixedSteps++;
					Resume(Coroutine.Phase.Fixed);
				}
				finally { inFixed = false; }
			}
			RunStarts();
			foreach (MonoBehaviour b in Live(true)) if (Ready(b)) b.Call("Update");
			foreach (Invoke i in invokes.ToArray())
			{
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (Time.time < i.next) continue;
				if (i.rate > 0f) i.next += i.rate; else invokes.Remove(i);
				try { MonoBehaviour.Find(i.owner.GetType(), i.method, 0).Invoke(i.owner, null); }
				catch (System.Reflection.TargetInvocationException e) { Fail(e.InnerException); }
			}
			Resume(Coroutine.Phase.Update);
			foreach (MonoBehaviour b in Live(true)) if (Ready(b)) b.Call("LateUpdate");
			Render();
			if (DrawGizmos)
				foreach (MonoBehaviour b in Live(true)) if (Ready(b)) { b.Call("OnDrawGizmos"); b.Call("OnDrawGizmosSelected"); }
			Resume(Coroutine.Phase.EndOfFrame);
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
				if (d.Value <= Time.time) { destroys.Remove(d); DestroyNow(d.Key); }
			objects.RemoveAll(go => { bool gone = go.destroyed || !go.inScene; if (gone) go.listed = false; return gone; });
			if (pendingLevel != null) LoadScene(pendingLevel);
		}

		static bool Ready(MonoBehaviour b) { return b.started && b.enabled && !b.destroyed && b.go.live; }

		// The scripts of live objects (only enabled ones if asked), in scene order.
		static List<MonoBehaviour> Live(bool enabledOnly)
		{
			List<MonoBehaviour> l = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				if (go.live && !go.destroyed)
					foreach (Component c in go.comps) if (c is MonoBehaviour && (!enabledOnly || ((MonoBehaviour)c).enabled)) l.Add((MonoBehaviour)c);
			return l;
		}

		static void RunStarts()
		{
			for (bool any = true; any; )
			{
				any = false;
				foreach (MonoBehaviour b in Live(true))
					if (!b.started && b.awoken && b.enabled && !b.destroyed && b.go.live) { b.started = true; any = true; b.Call("Start"); }
			}
		}

		static void Resume(Coroutine.Phase phase)
		{
			foreach (Coroutine c in routines.ToArray()) if (c.Ready(phase)) c.Advance();
			routines.RemoveAll(c => c.done || c.owner.destroyed || !c.owner.go.live);
		}

		// Renderers send OnBecameVisible when some camera starts seeing them and OnBecameInvisible when none
		// does; each enabled camera's scripts get OnPreRender and OnPostRender.
		static void Render()
		{
			List<Camera> cams = new List<Camera>();
			foreach (GameObject go in objects.ToArray())
			{
				Camera cam = go.live ? go.GetComponent<Camera>() : null;
				if (cam != null && cam.enabled) cams.Add(cam);
			}
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.live) continue;
				foreach (Component c in go.comps.ToArray())
				{
					Renderer r = c as Renderer;
					if (r == null) continue;
					bool seen = r.enabled && cams.Exists(cam => Sees(cam, r.bounds.center));
					if (seen && visible.Add(r)) go.SendScriptMessage("OnBecameVisible");
					else if (!seen && visible.Remove(r)) go.SendScriptMessage("OnBecameInvisible");
				}
			}
			visible.RemoveWhere(r => r.destroyed);
			foreach (Camera cam in cams)
			{
				GameObject go = cam.gameObject;
				if (!go.live || !cam.enabled) continue;
				foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>()) if (b.enabled) b.Call("OnPreRender");
				foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>()) if (b.enabled) b.Call("OnPostRender");
			}
		}

		// A point in front of the camera inside its view: the field of view (or orthographic size) and Screen's aspect.
		static bool Sees(Camera cam, Vector3 p)
		{
			Transform t = cam.transform;
			Vector3 d = p - t.position;
			float z = Vector3.Dot(d, t.forward);
			if (z <= 0f) return false;
			float halfH = cam.orthographic ? cam.orthographicSize : z * (float)Math.Tan(cam.fieldOfView * Math.PI / 360.0);
			return Mathf.Abs(Vector3.Dot(d, t.up)) <= halfH && Mathf.Abs(Vector3.Dot(d, t.right)) <= halfH * cam.aspect;
		}

		// An object going out of the scene or inactive stops being drawn.
		internal static void Hide(GameObject go)
		{
			foreach (Component c in go.comps.ToArray()) if (c is Renderer && visible.Remove(c)) go.SendScriptMessage("OnBecameInvisible");
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			Component comp = o as Component;
			if (go != null)
			{
				List<GameObject> tree = new List<GameObject>();
				Collect(go, tree);
				foreach (GameObject g in tree) g.dying = true;
				go.Refresh();
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.comps.ToArray())
					{
						MonoBehaviour b = c as MonoBehaviour;
						if (b != null && b.awoken && !b.destroyed) b.Call("OnDestroy");
						c.destroyed = true;
					}
					g.destroyed = true;
				}
				if (go.tr.parentT != null) { go.tr.parentT.children.Remove(go.tr); go.tr.parentT = null; }
			}
			else if (o is Transform) Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
			else if (comp != null)
			{
				if (comp.go != null && comp.go.live) comp.SetLive(false);
				MonoBehaviour b = comp as MonoBehaviour;
				if (b != null && b.awoken) b.Call("OnDestroy");
				comp.destroyed = true;
				if (comp.go != null) comp.go.comps.Remove(comp);
			}
			else o.destroyed = true;
		}

		static void Collect(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform t in go.tr.children) Collect(t.go, tree);
		}

		internal static void Fail(Exception e)
		{
			Exceptions.Add(e);
			if (!Quiet) Console.Error.WriteLine(e);
		}
	}

	// Input state the host sets between frames; Down and Up last one frame.
	public static class HostInput
	{
		public static void Press(string button) { Input.pending.Add(new KeyValuePair<object, bool>(button, true)); }
		public static void Release(string button) { Input.pending.Add(new KeyValuePair<object, bool>(button, false)); }
		public static void Tap(string button) { Press(button); Input.releaseNext.Add(button); }   // down this frame, up the next
		public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }
		public static void PressKey(KeyCode key) { Input.pending.Add(new KeyValuePair<object, bool>(key, true)); }
		public static void ReleaseKey(KeyCode key) { Input.pending.Add(new KeyValuePair<object, bool>(key, false)); }
		public static void SetJoysticks(params string[] names) { Input.joysticks = names; }
		public static void SetTouches(params Touch[] touches) { Input.touches = touches; }

		public static void SetMouse(Vector3 pos, bool button0)
		{
			Input.mouse = pos;
			Input.pending.Add(new KeyValuePair<object, bool>(0, button0));
		}
	}
}
