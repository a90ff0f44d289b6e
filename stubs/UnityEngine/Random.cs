// Stand-in for Unity's Random: seedable random numbers (only the members the game calls; Reseed serves the engine's reset).
namespace UnityEngine
{
	public static class Random
	{
		static int s_Seed;
		static System.Random s_Rng = new System.Random(0);

		internal static void Reseed(int seed)
		{
			s_Seed = seed;
			s_Rng = new System.Random(seed);
		}

		public static int seed
		{
			get { return s_Seed; }
			set { Reseed(value); }
		}

		// min inclusive, max inclusive.
		public static float Range(float min, float max)
		{
			return min + (max - min) * (float)s_Rng.NextDouble();
		}

		// min inclusive, max exclusive (min when they are equal).
		public static int Range(int min, int max)
		{
			if (min == max) return min;
			if (min < max) return (int)(min + s_Rng.NextInt64((long)max - min));
			return (int)(min - s_Rng.NextInt64((long)min - max));
		}
	}
}
