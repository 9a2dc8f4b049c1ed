// Stand-in for the Unity engine (UnityEngine): random numbers (System.Random underneath).
namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random _random = new System.Random();

		public static float Range(float pMin, float pMax)
		{
			return pMin + (float)_random.NextDouble() * (pMax - pMin);
		}

		public static int Range(int pMin, int pMax)
		{
			return pMax > pMin ? _random.Next(pMin, pMax) : pMin;
		}
	}
}
