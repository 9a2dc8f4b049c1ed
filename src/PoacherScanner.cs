using UnityEngine;

/// <summary>
/// A poacher's gun: while not paused, shoots its target on a timer when it is in range; each shot hurts the runner.
/// </summary>
public class PoacherScanner : MonoBehaviour {

	public float shootInterval = 2f;
	public float range = 30f;

	private Transform _target;
	private GameRoot _gameRoot;
	private bool _paused;
	private float _timer;

	public void Setup(Transform pTarget, GameRoot pGameRoot) {
		_target = pTarget;
		_gameRoot = pGameRoot;
		_timer = shootInterval;
	}

	public void PauseShoot(bool pPause) {
		_paused = pPause;
	}

	private void Update() {
		if (_paused || Vector3.Distance(transform.position, _target.position) > range) {
			return;
		}

		_timer -= Time.deltaTime;
		if (_timer <= 0f) {
			_timer = shootInterval;
			_gameRoot.OnShot();
		}
	}
}
