// Stand-in for the Unity engine (UnityEngine): how a force is applied to a Rigidbody.
namespace UnityEngine
{
	public enum ForceMode
	{
		Force = 0,
		Impulse = 1,
		VelocityChange = 2
	}
}
