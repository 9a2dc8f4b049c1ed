using UnityEngine;

/// <summary>
/// One piece of road, laid end to end with the others by a chunk spawner.
/// </summary>
public class ChunkTerrain : MonoBehaviour {

	public ChunkPath path = new ChunkPath();

	/// <summary>
	/// Marks where the path starts; its parent is the root the path positions are local to.
	/// </summary>
	public Transform startAnchor;

	private void Awake() {
		if (startAnchor == null) {
			startAnchor = new GameObject("StartAnchor").transform;
			startAnchor.parent = transform;
			startAnchor.localPosition = path.start;
		}
	}
}
