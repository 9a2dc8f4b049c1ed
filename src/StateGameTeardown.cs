/*
 * Hides all views, tears down the game root and clears it from the session, then runs the given
 * callback once to pick the next state. End resets Time.timeScale to 1, undoing the 0 that
 * StatePause sets.
 */
using System.Collections.Generic;
using Hello.Dependency;
using UnityEngine;

public class StateGameTeardown : UDBaseState 
{
	private System.Action onComplete;

	public StateGameTeardown(System.Action pOnTeardownComplete){
		onComplete = pOnTeardownComplete;
	}

	public override void Begin() {
		viewManager.SetShowingViews(new View[]{});
		session.gameRoot.Teardown();
		session.gameRoot = null;

		if(onComplete != null){
			onComplete();
		}
		// The callback is cleared so it cannot fire a second time.
		onComplete = null;
	}

	public override void End() {
		Time.timeScale = 1;
	}
	
	public override void Update() {
	}
	
	public override IList<IDependency> GetDependencies() {
		return new IDependency[]{
			new GamePoolsDependency(),
			new GameRootDependency(session),
			new GUIDependency(session)};
	}
}
