// Stand-in for the Unity engine (UnityEngine): an animation clip; its length is set by the host (blank: 0).
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
	}
}
