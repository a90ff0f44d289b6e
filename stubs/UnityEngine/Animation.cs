// Stand-in for Unity's Animation and AnimationState: the clips are art and are not here, so a state
// stands for each clip name asked for; the clip last played (or cross-faded to) is the one playing.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

	public class AnimationState
	{
		public string name { get; internal set; }
		public bool enabled;
		public float speed = 1f, time;
	}

	public class Animation : Behaviour
	{
		List<AnimationState> states = new List<AnimationState>();
		string playing;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = states.Find(x => x.name == name);
				if (s == null) states.Add(s = new AnimationState { name = name });
				return s;
			}
		}

		internal override void ResetCopy()
		{
			base.ResetCopy();
			states = states.ConvertAll(s => new AnimationState { name = s.name, enabled = s.enabled, speed = s.speed, time = s.time });
		}

		public bool Play(string animation)
		{
			if (playing == animation) return true;
			foreach (AnimationState s in states) s.enabled = false;
			AnimationState st = this[animation];
			st.enabled = true; st.time = 0f;
			playing = animation;
			return true;
		}

		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		// PlayNow starts the clip at once; CompleteOthers waits for the playing clip to end, which without
		// clip lengths here it never does, so the clip starts only when nothing plays.
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue)
		{
			if (queue == QueueMode.PlayNow || playing == null) Play(animation);
			return this[animation];
		}

		public bool IsPlaying(string name) { return enabled && playing != null && playing == name; }

		public void Stop()
		{
			foreach (AnimationState s in states) { s.enabled = false; s.time = 0f; }
			playing = null;
		}

		// Samples the enabled states at their time; there is no pose to set in the stand-in.
		public void Sample() { }
	}
}
