// Stand-in for the Unity engine (UnityEngine): editor attribute, no effect here.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public readonly float min;
		public readonly float max;

		public RangeAttribute(float pMin, float pMax)
		{
			min = pMin;
			max = pMax;
		}
	}
}
