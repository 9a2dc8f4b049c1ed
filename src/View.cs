/*
 * Screens move through four states. A hidden view is activated and its enabled hook runs when a
 * show begins. A quarter second of unscaled time later, ManagedUpdate ends the transition and
 * deactivates the view if it was hiding. Callbacks given while a transition runs are queued and
 * fire together when it ends, and a request for the state already reached fires at once.
 */
using System;
using UnityEngine;
using Hello.Validation;

/// <summary>
/// Base of every screen. Shown and hidden with short transitions on unscaled time.
/// </summary>
public abstract class View : ValidatableMonoBehaviour
{
	public enum State
	{
		HIDDEN,
		SHOWING,
		SHOWN,
		HIDING
	}

	private const float TRANSITION_DURATION = 0.25f;

	private float _transitionStart;
	private Action _onTransitionComplete;

	public State state { get; private set; }

	public Color background { get; set; }

	internal bool isValidated { get; private set; }

	internal bool isTransitioning
	{
		get { return state == State.SHOWING || state == State.HIDING; }
	}

	#region View implementation

	protected abstract void OnValidateView(ValidationResultHandler pResultHandler);

	protected abstract void OnViewEnabled();

	protected abstract void OnViewDisabled();

	protected virtual void UpdateView() {}

	#endregion

	protected sealed override void OnValidateComponent(ValidationResultHandler pResultHandler)
	{
		isValidated = true;
		OnValidateView(pResultHandler);
	}

	protected override void Awake()
	{
		base.Awake();

		// BeginTransition sets SHOWING before TransitionIn activates the object, so an Awake run
		// by that activation leaves the view on.
		if (state == State.HIDDEN)
		{
			gameObject.SetActive(false);
		}
	}

	#region Transitions

	public void TransitionIn(Action pOnComplete = null)
	{
		if (state == State.SHOWN)
		{
			if (pOnComplete != null)
			{
				pOnComplete();
			}
			return;
		}

		if (state == State.SHOWING)
		{
			_onTransitionComplete += pOnComplete;
			return;
		}

		// Reversing a hide keeps the object active and skips OnViewEnabled, which only a hidden
		// view needs.
		bool wasHidden = state == State.HIDDEN;
		BeginTransition(State.SHOWING, pOnComplete);
		Debug.Log("View: " + name);

		if (wasHidden)
		{
			gameObject.SetActive(true);
			OnViewEnabled();
		}
	}

	public void TransitionOut(Action pOnComplete = null)
	{
		if (state == State.HIDDEN)
		{
			if (pOnComplete != null)
			{
				pOnComplete();
			}
			return;
		}

		if (state == State.HIDING)
		{
			_onTransitionComplete += pOnComplete;
			return;
		}

		// Called while SHOWING, this restarts the clock and keeps the show's callbacks, which then
		// fire when the hide ends.
		BeginTransition(State.HIDING, pOnComplete);
	}

	internal void ManagedUpdate()
	{
		if (state == State.HIDDEN)
		{
			return;
		}

		UpdateView();

		// Unscaled time lets transitions finish while Time.timeScale is 0.
		if (isTransitioning && Time.realtimeSinceStartup - _transitionStart >= TRANSITION_DURATION)
		{
			EndTransition();
		}
	}

	private void BeginTransition(State pState, Action pOnComplete)
	{
		state = pState;
		_transitionStart = Time.realtimeSinceStartup;
		_onTransitionComplete += pOnComplete;
	}

	private void EndTransition()
	{
		// The list is detached before it runs, so a callback that starts a new transition queues
		// into a fresh list.
		Action onComplete = _onTransitionComplete;
		_onTransitionComplete = null;

		if (state == State.SHOWING)
		{
			state = State.SHOWN;
		}
		else
		{
			OnViewDisabled();
			gameObject.SetActive(false);
			state = State.HIDDEN;
		}

		if (onComplete != null)
		{
			onComplete();
		}
	}

	#endregion
}
