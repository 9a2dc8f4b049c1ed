using UnityEngine;

/// <summary>
/// The HUD's boost gauge: runs down over the boost's duration (progress 1 to 0) while the HUD shows it,
/// then stays empty (progress -1) until it is reset to full.
/// </summary>
public class BoostGageMeter : MonoBehaviour {

	public float progress = 1f;

	private ViewHUD _hud;
	private float _duration;
	private float _elapsed;
	private bool _running;

	public void StartBoostGageMeter(GameSession pSession, ViewHUD pHud) {
		_hud = pHud;
		_duration = pSession.BOOST_DURATION;
		_elapsed = 0f;
		_running = true;
		progress = 1f;
		_hud.isShowingBoostGage = true;
	}

	public void ResetBoostGage() {
		progress = 1f;
	}

	private void Update() {
		if (!_running) {
			return;
		}

		_elapsed += Time.deltaTime;
		progress = 1f - _elapsed / _duration;
		if (_elapsed >= _duration) {
			_running = false;
			progress = -1f;
			_hud.isShowingBoostGage = false;
		}
	}
}
