// Stand-in for the Unity engine (UnityEngine): the scene's render settings, kept (nothing is drawn).
namespace UnityEngine
{
	public static class RenderSettings
	{
		public static Material skybox { get; set; }
		public static bool fog { get; set; }
		public static Color fogColor { get; set; }
		public static float fogDensity { get; set; }
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; }
	}
}
