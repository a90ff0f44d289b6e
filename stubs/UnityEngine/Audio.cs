// Stand-in for Unity's AudioSource and AudioClip: no sound is made; a source keeps its settings and
// whether it plays. It plays from Play until Stop, or, for a clip that is not looped and has a length,
// until that length has passed (in real time, at its pitch). A clip of length 0 plays until stopped.
namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

	public class AudioClip : Object
	{
		// Seconds of sound; the host (or Resources, from the file) sets it.
		public float length { get; set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, dopplerLevel = 1f, minDistance = 1f, maxDistance = 500f;
		public bool loop;
		public AudioRolloffMode rolloffMode;
		bool on;
		float started, oneShotEnd = float.NegativeInfinity;

		static float Now { get { return Time.realtimeSinceStartup; } }

		static float Length(AudioClip c, float pitch) { return c.length / (pitch == 0f ? 1f : System.Math.Abs(pitch)); }

		public bool isPlaying
		{
			get
			{
				if (!enabled || !gameObject.activeInHierarchy) return false;
				if (Now < oneShotEnd) return true;
				return on && (loop || clip == null || clip.length <= 0f || Now < started + Length(clip, pitch));
			}
		}

		public void Play()
		{
			if (!enabled || !gameObject.activeInHierarchy) return;
			on = true; started = Now;
		}

		public void Stop() { on = false; oneShotEnd = float.NegativeInfinity; }

		// Plays the clip over whatever plays, leaving clip as it is.
		public void PlayOneShot(AudioClip clip)
		{
			if (clip == null || !enabled || !gameObject.activeInHierarchy) return;
			oneShotEnd = System.Math.Max(oneShotEnd, Now + Length(clip, pitch));
		}
	}
}
