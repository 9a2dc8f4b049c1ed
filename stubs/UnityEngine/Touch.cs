// Stand-in for the Unity engine (UnityEngine): a screen touch; there are none here.
namespace UnityEngine
{
	public struct Touch
	{
	}
}
