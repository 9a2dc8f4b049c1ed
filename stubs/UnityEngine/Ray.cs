// Stand-in for the Unity engine (UnityEngine): a ray (origin and normalized direction).
namespace UnityEngine
{
	public struct Ray
	{
		public Ray(Vector3 pOrigin, Vector3 pDirection)
		{
			origin = pOrigin;
			direction = pDirection.normalized;
		}

		public Vector3 origin { get; private set; }
		public Vector3 direction { get; private set; }
	}
}
