// Stand-in for Unity's MonoBehaviour: messages found by name on the script (private ones and those of
// base classes too), coroutines and InvokeRepeating. Unity's editor-only Reset message is never sent.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, enabledSent, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine, null); }

		public Coroutine StartCoroutine(string methodName)
		{
			return Coroutine.Start(this, (IEnumerator)Find(GetType(), methodName, 0).Invoke(this, null), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Engine.routines) if (c.owner == this && c.name == methodName) c.done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.routines) if (c.owner == this) c.done = true;
		}

		// Calls the method named after time seconds, then every repeatRate seconds, in scaled time.
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invoke { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
		}

		internal override void SetLive(bool live)
		{
			if (live)
			{
				if (!awoken) { awoken = true; Call("Awake"); }
				if (enabled && !enabledSent && go.live && !destroyed) { enabledSent = true; Call("OnEnable"); }
			}
			else
			{
				StopAllCoroutines();
				if (enabledSent) { enabledSent = false; Call("OnDisable"); }
			}
		}

		internal override void EnabledChanged()
		{
			if (go == null || !go.live) return;
			if (enabled && !enabledSent) { enabledSent = true; Call("OnEnable"); }
			else if (!enabled && enabledSent) { enabledSent = false; Call("OnDisable"); }
		}

		internal override void ResetCopy() { awoken = enabledSent = started = false; }

		// Calls a message if the script declares it; a message that returns IEnumerator runs as a coroutine.
		// An exception is logged and the frame goes on, as in Unity.
		internal void Call(string method, object arg = null)
		{
			MethodInfo m = Find(GetType(), method, -1);
			if (m == null) return;
			try
			{
				object r = m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { arg });
				if (r is IEnumerator && go.live) StartCoroutine((IEnumerator)r);
			}
			catch (TargetInvocationException e) { Engine.Fail(e.InnerException); }
		}

		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		// The most derived method of that name taking at most one argument (or exactly args of them).
		internal static MethodInfo Find(Type type, string name, int args)
		{
			var key = (type, name, args);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && (args < 0 ? m.GetParameters().Length <= 1 : m.GetParameters().Length == args)) { found = m; break; }
			if (found == null && args >= 0) throw new MissingMethodException(type.Name, name);
			return methods[key] = found;
		}
	}
}
