// Stand-in for the Unity engine (UnityEngine): one key of an AnimationCurve.
namespace UnityEngine
{
	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;

		public Keyframe(float pTime, float pValue) : this(pTime, pValue, 0f, 0f) { }

		public Keyframe(float pTime, float pValue, float pInTangent, float pOutTangent)
		{
			time = pTime;
			value = pValue;
			inTangent = pInTangent;
			outTangent = pOutTangent;
		}
	}
}
