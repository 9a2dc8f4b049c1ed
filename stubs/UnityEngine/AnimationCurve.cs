// Stand-in for the Unity engine (UnityEngine): a curve of keys, evaluated by Hermite interpolation as Unity does.
using System;

namespace UnityEngine
{
	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys = new Keyframe[0];

		public float Evaluate(float pTime)
		{
			if (keys.Length == 0) return 0f;
			// Always clamps beyond the keys; Unity's wrap modes can loop instead.
			if (pTime <= keys[0].time) return keys[0].value;
			Keyframe last = keys[keys.Length - 1];
			if (pTime >= last.time) return last.value;
			int i = 1;
			while (keys[i].time < pTime) i++;
			Keyframe k0 = keys[i - 1];
			Keyframe k1 = keys[i];
			float dt = k1.time - k0.time;
			float t = (pTime - k0.time) / dt;
			float t2 = t * t;
			float t3 = t2 * t;
			return (2f * t3 - 3f * t2 + 1f) * k0.value + (t3 - 2f * t2 + t) * dt * k0.outTangent
				+ (-2f * t3 + 3f * t2) * k1.value + (t3 - t2) * dt * k1.inTangent;
		}
	}
}
