// Stand-in for the Unity engine (UnityEngine): physics queries; there is no physics world, so a raycast finds nothing.
namespace UnityEngine
{
	public static class Physics
	{
		public static bool Raycast(Ray pRay, out RaycastHit pHitInfo, float pMaxDistance, int pLayerMask)
		{
			pHitInfo = new RaycastHit();
			return false;
		}
	}
}
