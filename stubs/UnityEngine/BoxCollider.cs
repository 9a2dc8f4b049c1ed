// Stand-in for the Unity engine (UnityEngine): a box collider (its box is kept).
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public BoxCollider()
		{
			size = Vector3.one;
		}

		public Vector3 center { get; set; }
		public Vector3 size { get; set; }
	}
}
