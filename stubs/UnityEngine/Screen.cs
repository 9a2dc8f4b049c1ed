// Stand-in for the Unity engine (UnityEngine): the screen size; the host may set it (default 1024x768).
namespace UnityEngine
{
	public static class Screen
	{
		static Screen()
		{
			width = 1024;
			height = 768;
		}

		/// <summary>
		/// Settable here; read-only in Unity.
		/// </summary>
		public static int width { get; set; }
		public static int height { get; set; }
	}
}
