// Stand-in for the Unity engine (UnityEngine): how an animation clip wraps.
namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Loop = 2
	}
}
