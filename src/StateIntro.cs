/*
 * Shows the splash screen, waits for its splashDuration, then moves to StateMenuSetup. The steps
 * sit in a chain that Update pumps. End destroys the scene ViewManager that was used to show the
 * splash.
 */
using System;
using System.Collections.Generic;
using Hello;
using Hello.ChainReaction;
using Hello.Dependency;
using UnityEngine;

public class StateIntro : UDBaseState {
	private ViewSplash splashView;
	private ViewManager tempViewManager;
	
	private ChainReaction _chain = new ChainReaction();

	public StateIntro() {
	}

	public override void Begin() {
		_chain.AddAction(()=>{
			tempViewManager = GameObject.FindObjectOfType<ViewManager>();
			tempViewManager.SetShowingViews(new View[] {splashView = tempViewManager.GetView<ViewSplash>()});
			// The delay and the next action are queued from inside the first action, so they run
			// after the splash is on screen and its duration is known.
			_chain.AddDelay(splashView.splashDuration);
			_chain.AddAction(()=>{session.GotoState(new StateMenuSetup());});
		});
	}

	public override void End() {
		UnityEngine.Object.Destroy(tempViewManager.gameObject);
		tempViewManager = null;
	}

	public override void Update() {
		_chain.Update();
	}

	public override IList<IDependency> GetDependencies() {
		return new IDependency[0];
	}
}
