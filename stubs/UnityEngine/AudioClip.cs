// Stand-in for the Unity engine (UnityEngine): a sound clip; its length is set by the host (blank: 0).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; }
	}
}
