using UnityEngine;

/// <summary>
/// Root of a mission's difficulty scene: streams the level's chunks, shows the obstacle spawners of a chunk
/// as the runner approaches it and hides them once it is left behind, and places the goal at the mission's distance.
/// </summary>
public class ChunkSpawnerDifficulty : ChunkSpawner {

	public UDAppSession session;
	public GameSession gameSession;
	public GoalEntity goal;

	/// <summary>
	/// Road distance of the goal.
	/// </summary>
	internal float goalDistance;

	public override void Stream(float pDistance, float pBehind, float pAhead) {
		base.Stream(pDistance, pBehind, pAhead);

		if (goal != null && !gameSession.goalSpawned && goalDistance < pDistance + pAhead) {
			goal.transform.position = Vector3.forward * goalDistance;
			goal.Show(session, gameSession);
			gameSession.goalSpawned = true;
		}
	}

	protected override void OnChunkAdded(ChunkTerrain pChunk) {
		foreach (ObstacleSpawner spawner in pChunk.GetComponentsInChildren<ObstacleSpawner>()) {
			spawner.Show(session, gameSession);
		}
	}

	protected override void OnChunkRemoved(ChunkTerrain pChunk) {
		foreach (ObstacleSpawner spawner in pChunk.GetComponentsInChildren<ObstacleSpawner>()) {
			spawner.Hide();
		}
	}
}
