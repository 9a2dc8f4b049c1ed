// Stand-in for the Unity engine (UnityEngine): float maths as Unity rounds and clamps it.
using System;

namespace UnityEngine
{
	public struct Mathf
	{
		public const float Rad2Deg = 57.29578f;
		public const float Deg2Rad = 0.01745329f;

		public static float Abs(float pF) { return Math.Abs(pF); }
		public static float Sqrt(float pF) { return (float)Math.Sqrt(pF); }
		public static float Pow(float pF, float pP) { return (float)Math.Pow(pF, pP); }
		public static float Atan2(float pY, float pX) { return (float)Math.Atan2(pY, pX); }
		public static float Sign(float pF) { return pF >= 0f ? 1f : -1f; }

		public static float Min(float pA, float pB) { return pA < pB ? pA : pB; }
		public static float Max(float pA, float pB) { return pA > pB ? pA : pB; }
		public static int Max(int pA, int pB) { return pA > pB ? pA : pB; }

		public static float Clamp(float pValue, float pMin, float pMax) { return pValue < pMin ? pMin : (pValue > pMax ? pMax : pValue); }
		public static int Clamp(int pValue, int pMin, int pMax) { return pValue < pMin ? pMin : (pValue > pMax ? pMax : pValue); }
		public static float Clamp01(float pValue) { return Clamp(pValue, 0f, 1f); }

		public static float Lerp(float pA, float pB, float pT) { return pA + (pB - pA) * Clamp01(pT); }

		public static int FloorToInt(float pF) { return (int)Math.Floor(pF); }
		public static int RoundToInt(float pF) { return (int)Math.Round(pF); }

		public static float DeltaAngle(float pCurrent, float pTarget)
		{
			float delta = pTarget - pCurrent;
			delta -= (float)Math.Floor(delta / 360f) * 360f;
			return delta > 180f ? delta - 360f : delta;
		}
	}
}
