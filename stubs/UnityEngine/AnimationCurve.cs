// Stand-in for Unity's AnimationCurve, Keyframe and WrapMode: a curve through keys, Hermite-interpolated with the keys' tangents, wrapped before and after its keys (the game evaluates curves; the host builds them from keys).
using System;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8,
	}

	public struct Keyframe
	{
		float m_Time, m_Value, m_InTangent, m_OutTangent;

		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			m_Time = time;
			m_Value = value;
			m_InTangent = inTangent;
			m_OutTangent = outTangent;
		}

		public float time { get { return m_Time; } }
		internal float value { get { return m_Value; } }
		internal float inTangent { get { return m_InTangent; } }
		internal float outTangent { get { return m_OutTangent; } }
	}

	public class AnimationCurve
	{
		Keyframe[] m_Keys = new Keyframe[0];
		internal WrapMode preWrapMode = WrapMode.ClampForever;

		public AnimationCurve() { }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		internal AnimationCurve Copy() { return new AnimationCurve(m_Keys) { preWrapMode = preWrapMode, postWrapMode = postWrapMode }; }

		// A copy, sorted by time.
		public Keyframe[] keys
		{
			get { return (Keyframe[])m_Keys.Clone(); }
			set
			{
				Keyframe[] k = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
				Array.Sort(k, (p, q) => p.time.CompareTo(q.time));
				m_Keys = k;
			}
		}

		public WrapMode postWrapMode { get; set; } = WrapMode.ClampForever;

		public float Evaluate(float time)
		{
			int n = m_Keys.Length;
			if (n == 0) return 0f;
			float first = m_Keys[0].time, last = m_Keys[n - 1].time;
			if (time < first) time = Wrap(time, preWrapMode, first, last);
			else if (time > last) time = Wrap(time, postWrapMode, first, last);
			if (time <= first) return m_Keys[0].value;
			if (time >= last) return m_Keys[n - 1].value;
			int i = 0;
			while (m_Keys[i + 1].time <= time) i++;
			Keyframe k0 = m_Keys[i], k1 = m_Keys[i + 1];
			float dt = k1.time - k0.time;
			// An infinite tangent holds the value until the next key (a stepped curve).
			if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;
			float s = (time - k0.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2f * s3 - 3f * s2 + 1f) * k0.value + (s3 - 2f * s2 + s) * k0.outTangent * dt
				+ (-2f * s3 + 3f * s2) * k1.value + (s3 - s2) * k1.inTangent * dt;
		}

		// Loop and PingPong map time back into the keys' span; the clamping modes leave it for the end keys to hold.
		static float Wrap(float time, WrapMode mode, float first, float last)
		{
			float length = last - first;
			if (length <= 0f) return first;
			if (mode == WrapMode.Loop) return first + Mathf.Repeat(time - first, length);
			if (mode == WrapMode.PingPong) return first + Mathf.PingPong(time - first, length);
			return time;
		}
	}
}
