// Stand-in for the Unity engine (UnityEngine): one contact of a Collision.
namespace UnityEngine
{
	public struct ContactPoint
	{
		public ContactPoint(Vector3 pPoint)
		{
			point = pPoint;
		}

		public Vector3 point { get; private set; }
	}
}
