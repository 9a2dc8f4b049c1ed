using UnityEngine;

/// <summary>
/// Drives the endless road: follows its target, keeps the chunks of both spawners streamed in around it,
/// hands the new road chunks to the traffic pool and gives the road direction at the target.
/// </summary>
[RequireComponent(typeof(PointOfInterest))]
[RequireComponent(typeof(TrafficPool))]
public class ChunkTraveller : MonoBehaviour {

	public float distanceAhead = 200f;
	public float distanceBehind = 50f;

	private ChunkSpawnerDifficulty _difficulty;
	private ChunkSpawnerGraphic _graphic;
	private Rigidbody _target;
	private bool _travelling;

	/// <summary>
	/// The road direction at the target.
	/// </summary>
	public Vector3 carForwardVector {
		get {
			ChunkTerrain chunk = _graphic == null ? null : _graphic.ChunkAt(transform.position.z);
			if (chunk == null) {
				return Vector3.forward;
			}
			float distance = transform.position.z - _graphic.StartOf(chunk);
			return (chunk.path.GetPosition(distance + 1f) - chunk.path.GetPosition(distance)).normalized;
		}
	}

	public void Setup(UDAppSession pSession, Mission pMission, ChunkSpawnerDifficulty pDifficulty, ChunkSpawnerGraphic pGraphic, Rigidbody pTarget, float pDistance) {
		_difficulty = pDifficulty;
		_graphic = pGraphic;
		_target = pTarget;
		_difficulty.goalDistance = pDistance;
		_travelling = true;
		Travel();
	}

	public void Stop() {
		_travelling = false;
	}

	public void ChangeTarget(Rigidbody pTarget) {
		_target = pTarget;
	}

	public bool ChunkInChunksToWalk(ChunkTerrain pChunk) {
		return _graphic.chunks.Contains(pChunk);
	}

	public ChunkTerrain GetNextChunk(ChunkTerrain pChunk) {
		int index = _graphic.chunks.IndexOf(pChunk);
		return index < 0 || index + 1 >= _graphic.chunks.Count ? null : _graphic.chunks[index + 1];
	}

	public ChunkTerrain GetPreviousChunk(ChunkTerrain pChunk) {
		int index = _graphic.chunks.IndexOf(pChunk);
		return index < 1 ? null : _graphic.chunks[index - 1];
	}

	private void Update() {
		if (_travelling) {
			Travel();
		}
	}

	private void Travel() {
		transform.position = _target.transform.position;

		float distance = transform.position.z;
		_graphic.Stream(distance, distanceBehind, distanceAhead);
		_difficulty.Stream(distance, distanceBehind, distanceAhead);

		GetComponent<TrafficPool>().Fill(this, _graphic.chunks);
	}
}
