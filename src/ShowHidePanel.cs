/*
 * Shows and hides a panel either at once or through a quarter-second transition timed in real
 * time, so the transition still finishes while Time.timeScale is zero. TransitionIn and
 * TransitionOut set the state to SHOWING or HIDING and store a callback. Update then completes the
 * transition, runs the callback, and deactivates the object once the panel is hidden.
 */
using System;
using UnityEngine;
using Hello.Validation;

/// <summary>
/// Panel shown and hidden with short transitions on unscaled time.
/// </summary>
public class ShowHidePanel : ValidatableMonoBehaviour {
	public enum State {
		HIDDEN,
		SHOWING,
		SHOWN,
		HIDING
	}

	private const float TRANSITION_DURATION = 0.25f;

	private float _transitionStart;
	private Action _onTransitionComplete;

	public State state { get; set; }

	protected override void OnValidateComponent(ValidationResultHandler pResultHandler) {}

	public void Show() {
		// Dropping the callback stops a pending transition from reporting completion after this
		// immediate change.
		_onTransitionComplete = null;
		state = State.SHOWN;
		gameObject.SetActive(true);
	}

	public void Hide() {
		_onTransitionComplete = null;
		state = State.HIDDEN;
		gameObject.SetActive(false);
	}

	public void TransitionIn(Action pOnComplete) {
		if (state == State.SHOWN) {
			if (pOnComplete != null) {
				pOnComplete();
			}
			return;
		}

		BeginTransition(State.SHOWING, pOnComplete);
		gameObject.SetActive(true);
	}

	public void TransitionOut(Action pOnComplete) {
		if (state == State.HIDDEN) {
			if (pOnComplete != null) {
				pOnComplete();
			}
			return;
		}

		BeginTransition(State.HIDING, pOnComplete);
	}

	private void BeginTransition(State pState, Action pOnComplete) {
		state = pState;
		_transitionStart = Time.realtimeSinceStartup;
		_onTransitionComplete = pOnComplete;
	}

	void Update() {
		if (state != State.SHOWING && state != State.HIDING) {
			return;
		}
		if (Time.realtimeSinceStartup - _transitionStart < TRANSITION_DURATION) {
			return;
		}

		Action onComplete = _onTransitionComplete;
		_onTransitionComplete = null;

		if (state == State.SHOWING) {
			state = State.SHOWN;
		} else {
			state = State.HIDDEN;
		}

		if (onComplete != null) {
			onComplete();
		}
		// This is checked after the callback, so a callback that calls TransitionIn keeps the
		// panel active.
		if (state == State.HIDDEN) {
			gameObject.SetActive(false);
		}
	}
}
