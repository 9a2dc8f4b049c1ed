// Stand-in for the Unity engine (UnityEngine): the frame clock, advanced by Host.Frame.
namespace UnityEngine
{
	public static class Time
	{
		internal static double _time;
		internal static double _realtime;

		public static float deltaTime { get; internal set; }

		public static float time
		{
			get { return (float)_time; }
		}

		public static float timeScale { get; set; } = 1f;

		/// <summary>
		/// Reads a stored field, not the wall clock that Unity's property follows.
		/// </summary>
		public static float realtimeSinceStartup
		{
			get { return (float)_realtime; }
		}

		public static int frameCount { get; internal set; }

		public static float fixedDeltaTime { get; set; } = 0.02f;

		internal static void Reset()
		{
			_time = 0;
			_realtime = 0;
			deltaTime = 0f;
			timeScale = 1f;
			frameCount = 0;
			fixedDeltaTime = 0.02f;
		}
	}
}
