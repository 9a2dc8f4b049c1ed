using System;
using UnityEngine;

/// <summary>
/// The road line across a chunk, local to the chunk's root (the parent of its start anchor).
/// </summary>
[Serializable]
public class ChunkPath {

	public Vector3 start = Vector3.zero;
	public Vector3 end = Vector3.forward * 50f;

	public float length {
		get { return Vector3.Distance(start, end); }
	}

	/// <summary>
	/// The point at pDistance along the path from its start.
	/// </summary>
	public Vector3 GetPosition(float pDistance) {
		return start + (end - start).normalized * pDistance;
	}
}
