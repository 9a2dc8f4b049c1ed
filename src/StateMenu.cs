/*
 * Main menu. Begin shows the menu view and shows the sanctuary button only once every level is
 * done. It also wires the buttons, initializes donation-affected objects with the session's
 * donation handler and rebinds the start camera's Animator. Play hides all views, triggers the
 * camera animation, then through a chain waits for the menu view to reach HIDING before showing
 * the info view. The info view's Next tears the game root down and goes to StateMapSync. Escape
 * asks whether to quit.
 */
using System.Collections.Generic;
using Hello;
using Hello.ChainReaction;
using Hello.Dependency;
using UnityEngine;

public class StateMenu : UDBaseState
{
	private ViewMenu menuView;	
	private ViewMenuInfo menuInfoView;
	private Camera startSceneCamera;
	
	private ChainReaction _chain = new ChainReaction();

	public StateMenu()
	{
	}

	public override void Begin() {
		menuInfoView = viewManager.GetView<ViewMenuInfo>();
		viewManager.SetShowingViews(new View[]{menuView = viewManager.GetView<ViewMenu>()});
		
		if(session.playerInfo.DoneAllLevels()) {
			menuView.buttonSanctuary.gameObject.SetActive(true);
			menuView.buttonSanctuary.onClicked = GotoSanctuary;
		}
		else{
			menuView.buttonSanctuary.gameObject.SetActive(false);
			// The hidden button still gets an empty handler in place of the sanctuary callback.
			menuView.buttonSanctuary.onClicked = ()=>{};
		}

		menuView.buttonLearnMore.onClicked = GotoLearnMore;
		menuView.buttonMakeDonation.onClicked = GotoDonation;
		menuView.buttonPlay.onClicked = ()=>{this.GotoMenuInfo();};
		menuInfoView.buttonNext .onClicked = GotoMap;
		
		DonationAffectedObject[] affectedObjects = GameObject.FindObjectsOfType<DonationAffectedObject>();
		foreach(DonationAffectedObject affectedObject in affectedObjects){
			affectedObject.Initialize(session.donationHandler);
		}
		
		startSceneCamera = GameObject.FindGameObjectWithTag("StartSceneCamera").GetComponent<Camera>();
		startSceneCamera.GetComponent<Animator>().Rebind();
	}
	
	private void GotoLearnMore(){
		Application.OpenURL("https://donate.example/support/");
	}
	
	private void GotoDonation(){
		this.session.TransitionToState(new StateDonation());
	}
	
	private void GotoSanctuary(){
		StateSanctuary state = new StateSanctuary(true);
		// The sanctuary state gets the session directly, then StateLoad loads its dependency list
		// before entering it.
		state.session = session;
		
		this.session.GotoState(new StateLoad(state, state.GetDependencies(), session));
	}

	private void GotoMenuInfo() {
		viewManager.SetShowingViews(new View[]{});
		
		Animator startSceneCameraAnimator = startSceneCamera.GetComponent<Animator>();
		if(startSceneCameraAnimator!=null){
			startSceneCameraAnimator.SetTrigger("ShowMenuInfo");
		}
		
		// Clearing first drops any wait left from an earlier Play press, so the info view is not
		// queued twice.
		_chain.Clear();
		_chain.WaitUntil(()=>menuView.state == View.State.HIDING);
		_chain.AddAction(()=>viewManager.SetShowingViews(new View[]{menuInfoView}));
	}

	private void GotoMap(){
		MusicHandler.instance.PlayMenuMusic();
		session.TransitionToState(new StateGameTeardown(
			()=>session.GotoState(new StateMapSync())));
	}

	private void TryQuitApplication(){
		session.GotoState(new StateConfirm{
			onOK = QuitHelper.Quit,
			onCancel = ()=>session.GotoState(new StateMenu()),
			question = GlobalizationStringDatabase.instance.GetString("confirm_box.confirm_quit",Globalizer.Language.NONE)});
	}
	
	public override void Update() {
		// The chain is pumped every frame; without it the info view would never appear.
		_chain.Update();
		if(Input.GetKeyDown(KeyCode.Escape)){
			TryQuitApplication();
		}
	}

	public override void End() {
	}

	public override IList<IDependency> GetDependencies() {
		return new IDependency[] {new GUIDependency(session), new GamePoolsDependency(), new GameRootDependency(session)};
	}
}
