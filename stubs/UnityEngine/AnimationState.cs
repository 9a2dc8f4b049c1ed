// Stand-in for the Unity engine (UnityEngine): the state of one clip in an Animation.
namespace UnityEngine
{
	public class AnimationState
	{
		public AnimationState(AnimationClip pClip)
		{
			clip = pClip;
			speed = 1f;
			weight = 1f;
		}

		public AnimationClip clip { get; private set; }
		public float length { get { return clip.length; } }
		public bool enabled { get; set; }
		public float normalizedTime { get; set; }
		public float speed { get; set; }
		public float weight { get; set; }
	}
}
