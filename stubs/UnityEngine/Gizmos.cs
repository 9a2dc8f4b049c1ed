// Stand-in for the Unity engine (UnityEngine): editor gizmos; nothing is drawn.
namespace UnityEngine
{
	public static class Gizmos
	{
		public static Color color { get; set; }

		public static void DrawLine(Vector3 pFrom, Vector3 pTo) { }
		public static void DrawCube(Vector3 pCenter, Vector3 pSize) { }
		public static void DrawWireCube(Vector3 pCenter, Vector3 pSize) { }
		public static void DrawSphere(Vector3 pCenter, float pRadius) { }
		public static void DrawWireSphere(Vector3 pCenter, float pRadius) { }
	}
}
