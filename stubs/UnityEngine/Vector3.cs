// Stand-in for the Unity engine (UnityEngine): a 3D vector.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float pX, float pY, float pZ)
		{
			x = pX;
			y = pY;
			z = pZ;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }

		public Vector3 normalized
		{
			get
			{
				float length = magnitude;
				return length > 1e-5f ? this / length : zero;
			}
		}

		public static float Dot(Vector3 pLhs, Vector3 pRhs) { return pLhs.x * pRhs.x + pLhs.y * pRhs.y + pLhs.z * pRhs.z; }

		public static Vector3 Cross(Vector3 pLhs, Vector3 pRhs)
		{
			return new Vector3(pLhs.y * pRhs.z - pLhs.z * pRhs.y, pLhs.z * pRhs.x - pLhs.x * pRhs.z, pLhs.x * pRhs.y - pLhs.y * pRhs.x);
		}

		public static float Distance(Vector3 pA, Vector3 pB) { return (pA - pB).magnitude; }

		public static float Angle(Vector3 pFrom, Vector3 pTo)
		{
			// A zero-length vector normalizes to zero, giving a dot of 0 and 90 degrees; Unity's
			// Vector3.Angle returns 0 then.
			float cos = Mathf.Clamp(Dot(pFrom.normalized, pTo.normalized), -1f, 1f);
			return (float)Math.Acos(cos) * Mathf.Rad2Deg;
		}

		public static Vector3 Lerp(Vector3 pA, Vector3 pB, float pT)
		{
			pT = Mathf.Clamp01(pT);
			return pA + (pB - pA) * pT;
		}

		public static Vector3 operator +(Vector3 pA, Vector3 pB) { return new Vector3(pA.x + pB.x, pA.y + pB.y, pA.z + pB.z); }
		public static Vector3 operator -(Vector3 pA, Vector3 pB) { return new Vector3(pA.x - pB.x, pA.y - pB.y, pA.z - pB.z); }
		public static Vector3 operator -(Vector3 pA) { return new Vector3(-pA.x, -pA.y, -pA.z); }
		public static Vector3 operator *(Vector3 pA, float pD) { return new Vector3(pA.x * pD, pA.y * pD, pA.z * pD); }
		public static Vector3 operator *(float pD, Vector3 pA) { return pA * pD; }
		public static Vector3 operator /(Vector3 pA, float pD) { return new Vector3(pA.x / pD, pA.y / pD, pA.z / pD); }

		public static bool operator ==(Vector3 pA, Vector3 pB) { return (pA - pB).sqrMagnitude < 9.99999944e-11f; }
		public static bool operator !=(Vector3 pA, Vector3 pB) { return !(pA == pB); }

		/// <summary>
		/// Uses the same tolerance as ==, whereas Unity's Equals compares components exactly.
		/// </summary>
		public override bool Equals(object pOther) { return pOther is Vector3 && this == (Vector3)pOther; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
	}
}
