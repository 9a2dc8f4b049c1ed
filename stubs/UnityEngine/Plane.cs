// Stand-in for the Unity engine (UnityEngine): a plane through a point.
namespace UnityEngine
{
	public struct Plane
	{
		Vector3 _normal;
		float _distance;

		public Plane(Vector3 pInNormal, Vector3 pInPoint)
		{
			_normal = pInNormal.normalized;
			_distance = -Vector3.Dot(_normal, pInPoint);
		}

		public float GetDistanceToPoint(Vector3 pPoint) { return Vector3.Dot(_normal, pPoint) + _distance; }

		public bool GetSide(Vector3 pPoint) { return GetDistanceToPoint(pPoint) > 0f; }
	}
}
