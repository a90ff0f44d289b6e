// Stand-in for Unity's ParticleSystem: no particles are drawn; the system keeps its settings and whether
// it plays. Play and Stop reach the systems of the children too, as in Unity; after Stop the particles
// live on for startLifetime (game time).
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float emissionRate = 10f, playbackSpeed = 1f, startLifetime = 5f, startSize = 1f, startSpeed = 5f;
		public bool enableEmission = true;
		public int maxParticles = 1000;
		bool playing;
		float stoppedAt = float.NegativeInfinity;

		public bool isPlaying { get { return playing; } }

		public void Play() { foreach (ParticleSystem p in Tree()) p.playing = true; }

		public void Stop()
		{
			foreach (ParticleSystem p in Tree())
				if (p.playing) { p.playing = false; p.stoppedAt = Time.time; }
		}

		public bool IsAlive()
		{
			foreach (ParticleSystem p in Tree())
				if (p.playing || Time.time < p.stoppedAt + p.startLifetime) return true;
			return false;
		}

		ParticleSystem[] Tree()
		{
			ParticleSystem[] all = GetComponentsInChildren<ParticleSystem>();
			return all.Length > 0 ? all : new[] { this };
		}
	}
}
