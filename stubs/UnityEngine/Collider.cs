// Stand-in for the Unity engine (UnityEngine): a collider; only its switches are kept (physics is not simulated).
namespace UnityEngine
{
	public class Collider : Component
	{
		public Collider()
		{
			enabled = true;
		}

		public bool enabled { get; set; }
		public bool isTrigger { get; set; }
	}
}
