// Stand-in for the Unity engine (UnityEngine): what a raycast hit (the stand-in never hits anything).
namespace UnityEngine
{
	public struct RaycastHit
	{
		/// <summary>
		/// Read-only here; settable in Unity.
		/// </summary>
		public Vector3 point { get; private set; }
		public Vector3 normal { get; private set; }
		public float distance { get; private set; }
	}
}
