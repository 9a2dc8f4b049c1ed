// Stand-in for the Unity engine (UnityEngine): the listener; only the global pause switch is kept.
namespace UnityEngine
{
	public class AudioListener : Behaviour
	{
		public static bool pause { get; set; }
	}
}
