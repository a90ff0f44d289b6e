// Stand-in for Unity's Time: frames of Engine.FixedStep seconds of real time; time and deltaTime follow
// timeScale, realtimeSinceStartup does not. Inside FixedUpdate deltaTime is the fixed step.
using UnityEngine.Hosting;

namespace UnityEngine
{
	public sealed class Time
	{
		public static float time { get { return (float)Engine.time; } }
		public static float deltaTime { get { return Engine.inFixed ? Engine.FixedStep : Engine.delta; } }
		public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }
		public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = value < 0f ? 0f : value; } }
	}
}
