using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays chunks end to end along the road (+Z from the origin) around a travelling distance.
/// The chunks are copies of the ChunkTerrain children the scene places under the spawner, taken in turn;
/// without any, blank chunks of the default path length stand in.
/// </summary>
public abstract class ChunkSpawner : MonoBehaviour {

	private List<ChunkTerrain> _chunks = new List<ChunkTerrain>();
	private List<ChunkTerrain> _templates;
	private int _nextTemplate;
	private float _end;

	/// <summary>
	/// The chunks streamed in, in road order.
	/// </summary>
	public List<ChunkTerrain> chunks {
		get { return _chunks; }
	}

	/// <summary>
	/// Adds the chunks up to pAhead past pDistance and removes those ending more than pBehind before it.
	/// </summary>
	public virtual void Stream(float pDistance, float pBehind, float pAhead) {
		if (_templates == null) {
			FindTemplates();
		}

		while (_end < pDistance + pAhead) {
			ChunkTerrain chunk = CreateChunk();
			chunk.transform.parent = transform;
			chunk.transform.position = Vector3.forward * _end - chunk.path.start;
			chunk.gameObject.SetActive(true);
			_end += chunk.path.length;
			chunks.Add(chunk);
			OnChunkAdded(chunk);
		}

		while (chunks.Count > 0 && StartOf(chunks[0]) + chunks[0].path.length < pDistance - pBehind) {
			ChunkTerrain chunk = chunks[0];
			chunks.RemoveAt(0);
			OnChunkRemoved(chunk);
			Destroy(chunk.gameObject);
		}
	}

	/// <summary>
	/// The chunk under the road distance, or null.
	/// </summary>
	public ChunkTerrain ChunkAt(float pDistance) {
		foreach (ChunkTerrain chunk in chunks) {
			float start = StartOf(chunk);
			if (pDistance >= start && pDistance < start + chunk.path.length) {
				return chunk;
			}
		}
		return null;
	}

	/// <summary>
	/// The road distance where the chunk starts.
	/// </summary>
	public float StartOf(ChunkTerrain pChunk) {
		return pChunk.transform.position.z + pChunk.path.start.z;
	}

	protected virtual void OnChunkAdded(ChunkTerrain pChunk) {
	}

	protected virtual void OnChunkRemoved(ChunkTerrain pChunk) {
	}

	private void FindTemplates() {
		_templates = new List<ChunkTerrain>();
		foreach (Transform child in transform) {
			ChunkTerrain template = child.GetComponent<ChunkTerrain>();
			if (template != null) {
				_templates.Add(template);
			}
		}
		foreach (ChunkTerrain template in _templates) {
			template.gameObject.SetActive(false);
		}
	}

	private ChunkTerrain CreateChunk() {
		if (_templates.Count == 0) {
			return new GameObject("Chunk").AddComponent<ChunkTerrain>();
		}

		ChunkTerrain template = _templates[_nextTemplate];
		_nextTemplate = (_nextTemplate + 1) % _templates.Count;

		GameObject copy = Instantiate(template.gameObject) as GameObject;
		return copy.GetComponent<ChunkTerrain>();
	}
}
