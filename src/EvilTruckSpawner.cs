using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sends poachers after the runner: the first after a delay, then one every interval, never more than a maximum at once.
/// Uses the "Prefabs/EvilPoacher" resource, or a blank poacher when the art is missing.
/// </summary>
public class EvilTruckSpawner {

	private const string PREFAB_PATH = "Prefabs/EvilPoacher";

	public List<EvilPoacher> inUse = new List<EvilPoacher>();

	private float _interval;
	private int _maxSimultaneous;
	private float _nextSpawnTime;

	public EvilTruckSpawner(float pMinDurationToFirst, float pInterval, int pMaxSimultaneous) {
		_interval = pInterval;
		_maxSimultaneous = pMaxSimultaneous;
		_nextSpawnTime = Time.time + pMinDurationToFirst;
	}

	public bool ShouldSpawn() {
		inUse.RemoveAll(p => p == null);
		return Time.time >= _nextSpawnTime && inUse.FindAll(p => p.gameObject.activeSelf).Count < _maxSimultaneous;
	}

	public void Spawn(Vector3 pPosition, Transform pTarget, ChunkTraveller pTraveller, int pHp) {
		GameObject prefab = Resources.Load(PREFAB_PATH) as GameObject;
		EvilPoacher poacher = prefab != null
			? (Object.Instantiate(prefab) as GameObject).GetComponent<EvilPoacher>()
			: new GameObject("EvilPoacher").AddComponent<EvilPoacher>();

		poacher.gameObject.SetActive(true);
		poacher.transform.position = pPosition;
		poacher.Setup(pTarget, pTraveller, pHp);

		inUse.Add(poacher);
		_nextSpawnTime = Time.time + _interval;
	}

	public void Teardown() {
		foreach (EvilPoacher poacher in inUse) {
			if (poacher != null) {
				Object.Destroy(poacher.gameObject);
			}
		}
		inUse.Clear();
	}
}
