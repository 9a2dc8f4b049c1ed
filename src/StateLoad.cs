/*
 * Loads a list of dependencies one after another and then enters the given next state. Begin
 * queues, for each dependency, a zero delay, a load event and a progress update, then queues the
 * final GotoState. Update pumps the chain, but while the load view is shown it holds back during
 * view transitions.
 */
using System.Collections.Generic;
using Hello;
using Hello.ChainReaction;
using Hello.Dependency;
using UnityEngine;

public class StateLoad : UDBaseState
{
	private UDBaseState _nextState;
	
	private ViewLoad _loadView;
	
	private IList<IDependency> stuffToLoad;

	private ChainReaction _chainReaction = new ChainReaction();

	public StateLoad(UDBaseState pNextState, IList<IDependency> pLoadThese, UDAppSession pSession)
	{
		session = pSession;
		_nextState = pNextState;
		stuffToLoad = pLoadThese;
	}
	
	private void SetupView()
	{
		// The load view is fetched and shown only once, and only when a view manager exists.
		if (this._loadView == null && viewManager != null)
		{
			this._loadView = viewManager.GetView<ViewLoad>();
			viewManager.SetShowingViews(new View[]{_loadView});
		}
	}

	private void UpdateProgress(float pProgress, string pText)
	{
		SetupView();
		if(_loadView){
		}
	}

	public override void Begin() {
		for(int i = 0; i < stuffToLoad.Count; ++i){
			IDependency dependency = stuffToLoad[i];
			string depName = dependency.GetType().Name;
			_chainReaction.AddDelay(0f);
			_chainReaction.Add(new DependencyLoadChainEvent(dependency));
			
			// With 4 dependencies progress runs 0.25, 0.5, 0.75, 1.0; with none, the chain holds
			// only the final state change.
			float progress = (i + 1) / (float) stuffToLoad.Count;
			// progress and depName are declared inside the loop, so each lambda keeps its own
			// values.
			_chainReaction.AddAction(()=>{UpdateProgress(progress, depName);});
		}
		
		_chainReaction.AddAction(()=>{ session.GotoState(_nextState);});
		
		UpdateProgress(0f, "Begin");
	}

	public override void End() {
	}

	public override void Update() {
		if (_loadView != null){
			if(!viewManager.IsTransitioning()){
				_chainReaction.Update();
			}
		}
		else{
			_chainReaction.Update();
		}
	}

	public override IList<IDependency> GetDependencies() {
		return new IDependency[0];
	}
}
