using UnityEngine;

/// <summary>
/// Poacher truck: drives up behind the runner to one side of it and keeps pace, while its scanner shoots.
/// </summary>
[RequireComponent(typeof(PoacherScanner))]
public class EvilPoacher : MonoBehaviour {

	private const float FOLLOW_DISTANCE = 8f;
	private const float SIDE_DISTANCE = 6f;
	private const float CATCH_UP = 1f;

	public PoacherScanner scanner;
	public int hp;

	private Transform _target;
	private ChunkTraveller _traveller;
	private Vector3 _lastTargetPosition;
	private float _side;

	private void Awake() {
		scanner = GetComponent<PoacherScanner>();
	}

	public void Setup(Transform pTarget, ChunkTraveller pTraveller, int pHp) {
		_target = pTarget;
		_traveller = pTraveller;
		_lastTargetPosition = pTarget.position;
		_side = Random.Range(0, 2) == 0 ? -1f : 1f;
		hp = pHp;
		scanner.Setup(pTarget, pTarget.GetComponent<PlayerBehaviour>().gameRoot);
	}

	private void Update() {
		Vector3 forward = _traveller.carForwardVector;
		Vector3 right = Vector3.Cross(Vector3.up, forward);
		Vector3 place = _target.position - forward * FOLLOW_DISTANCE + right * SIDE_DISTANCE * _side;

		transform.position += _target.position - _lastTargetPosition + (place - transform.position) * Mathf.Clamp01(Time.deltaTime * CATCH_UP);
		transform.LookAt(transform.position + forward);
		_lastTargetPosition = _target.position;
	}

	/// <summary>
	/// Stops shooting and removes the truck.
	/// </summary>
	public void Die() {
		scanner.PauseShoot(true);
		Destroy(gameObject);
	}
}
