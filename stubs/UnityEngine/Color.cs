// Stand-in for the Unity engine (UnityEngine): an RGBA colour.
namespace UnityEngine
{
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float pR, float pG, float pB, float pA)
		{
			r = pR;
			g = pG;
			b = pB;
			a = pA;
		}

		public Color(float pR, float pG, float pB) : this(pR, pG, pB, 1f) { }

		public static Color white { get { return new Color(1f, 1f, 1f); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
		public static Color red { get { return new Color(1f, 0f, 0f); } }
		public static Color green { get { return new Color(0f, 1f, 0f); } }
		public static Color blue { get { return new Color(0f, 0f, 1f); } }
		public static Color cyan { get { return new Color(0f, 1f, 1f); } }
		public static Color yellow { get { return new Color(1f, 0.92156863f, 0.015686275f); } }
		public static Color magenta { get { return new Color(1f, 0f, 1f); } }

		/// <summary>
		/// Compares the components exactly, unlike Unity, whose Color equality goes through Vector4
		/// and tolerates tiny differences.
		/// </summary>
		public static bool operator ==(Color pA, Color pB) { return pA.r == pB.r && pA.g == pB.g && pA.b == pB.b && pA.a == pB.a; }
		public static bool operator !=(Color pA, Color pB) { return !(pA == pB); }

		public override bool Equals(object pOther) { return pOther is Color && this == (Color)pOther; }
		public override int GetHashCode() { return r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1); }
	}
}
