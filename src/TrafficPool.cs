using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of traffic cars: puts a free car on each new road chunk, on one of the lanes.
/// The outer lanes (offset 9) are slow; cars left of the middle drive away, the others come towards the runner.
/// </summary>
public class TrafficPool : MonoBehaviour {

	private static readonly float[] LANES = { -9f, -3f, 3f, 9f };

	public GameObject carPrefab;
	public int size = 6;
	public float slowSpeed = 15f;
	public float fastSpeed = 30f;

	private List<Traffic> _free = new List<Traffic>();
	private HashSet<ChunkTerrain> _filled = new HashSet<ChunkTerrain>();
	private int _created;

	/// <summary>
	/// Connects a free car to each chunk that has not had one yet.
	/// </summary>
	public void Fill(ChunkTraveller pTraveller, List<ChunkTerrain> pChunks) {
		if (carPrefab == null) {
			return;
		}

		_filled.RemoveWhere(c => c == null);
		foreach (ChunkTerrain chunk in pChunks) {
			if (!_filled.Add(chunk)) {
				continue;
			}
			Traffic car = Take();
			if (car != null) {
				car.Connect(pTraveller, chunk, LANES[Random.Range(0, LANES.Length)], Random.Range(0f, chunk.path.length));
			}
		}
	}

	public void ReturnToPool(Traffic pTraffic) {
		if (!_free.Contains(pTraffic)) {
			_free.Add(pTraffic);
		}
	}

	private Traffic Take() {
		if (_free.Count > 0) {
			Traffic car = _free[_free.Count - 1];
			_free.RemoveAt(_free.Count - 1);
			return car;
		}

		if (_created >= size) {
			return null;
		}

		_created++;
		GameObject obj = Instantiate(carPrefab) as GameObject;
		obj.transform.parent = transform.parent;
		Traffic traffic = obj.GetComponent<Traffic>();
		traffic.pool = this;
		return traffic;
	}
}
