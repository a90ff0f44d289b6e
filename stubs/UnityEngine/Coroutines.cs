// Stand-in for Unity's coroutines: YieldInstruction, WaitForSeconds (scaled time), WaitForEndOfFrame,
// WaitForFixedUpdate and Coroutine. A routine runs at once up to its first yield; nested enumerators
// run inside it; the engine resumes it in the frame phase its yield asks for.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string name;
		internal bool done;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object wait;
		float until;
		int frame, fixedStep;

		internal enum Phase { Update, Fixed, EndOfFrame }

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.gameObject.live)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, name = name };
			c.stack.Push(routine);
			Engine.routines.Add(c);
			c.Advance();
			return c;
		}

		internal bool Ready(Phase phase)
		{
			// A routine whose object is destroyed or not live is only held here, not ended, so it
			// could resume if the object becomes live again; Unity instead stops a GameObject's
			// coroutines when it is deactivated.
			if (done || owner.destroyed || !owner.gameObject.live) return false;
			if (wait is WaitForFixedUpdate) return phase == Phase.Fixed && Engine.fixedSteps > fixedStep;
			if (wait is WaitForEndOfFrame) return phase == Phase.EndOfFrame;
			if (phase != Phase.Update || frame >= Engine.frame) return false;
			if (wait is WaitForSeconds) return Time.time >= until;
			if (wait is Coroutine) return ((Coroutine)wait).done;
			return true;
		}

		internal void Advance()
		{
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (System.Exception e) { Engine.Fail(e); done = true; return; }
				if (!more) { stack.Pop(); if (stack.Count == 0) done = true; continue; }
				object y = top.Current;
				if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
				wait = y;
				frame = Engine.frame;
				fixedStep = Engine.fixedSteps;
				if (y is WaitForSeconds) until = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
		}
	}
}
