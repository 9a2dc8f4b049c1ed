// Stand-in for the Unity engine (UnityEngine): logging to standard output; line drawing does nothing.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object pMessage)
		{
			Console.WriteLine(pMessage);
		}

		public static void LogWarning(object pMessage)
		{
			Console.WriteLine("Warning: " + pMessage);
		}

		public static void LogError(object pMessage)
		{
			Console.WriteLine("Error: " + pMessage);
		}

		public static void DrawLine(Vector3 pStart, Vector3 pEnd)
		{
		}

		public static void DrawLine(Vector3 pStart, Vector3 pEnd, Color pColor)
		{
		}

		public static void DrawRay(Vector3 pStart, Vector3 pDirection, Color pColor)
		{
		}
	}
}
