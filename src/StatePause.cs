/*
 * Pause overlay. Begin transitions the pause view in, pauses the game root and sets Time.timeScale
 * to 0. Resume and Escape go back to StateGameTrucking. Restart starts a fresh GameSession with
 * the same mission and tears down to StateGameSetup. End Game tears down to StateMapBrowse, whose
 * End sets timeScale back to 1.
 */
using System.Collections.Generic;
using Hello.Dependency;
using UnityEngine;

public class StatePause : UDBaseState {
	private ViewPause pauseView;

	public override void Begin() {
		pauseView = viewManager.GetView<ViewPause>();
		
		viewManager.TransitionIn(
			pauseView,
			null);
		
		pauseView.buttonEndGame.onClicked = GotoEndGame;
		pauseView.buttonRestart.onClicked = Restart;
		pauseView.buttonResume.onClicked = GotoGame;
		
		session.gameRoot.Pause();
		Time.timeScale = 0;
	}

	private void SetupGameSession(){
		// Only the mission carries over into the new session.
		session.gameSession = new GameSession {
			mission = session.gameSession.mission
		};
	}
	
	private void Restart(){
		SetupGameSession();
		MusicHandler.instance.PlayNatureMusic();
		session.TransitionToState(new StateGameTeardown( () => session.GotoState(new StateGameSetup())));
	}
	
	private void GotoEndGame(){
		// The game root is resumed before teardown, and the pause view is transitioned out after
		// the state change.
		session.gameRoot.Resume();
		MusicHandler.instance.PlayMenuMusic();
		session.GotoState(
			new StateGameTeardown(
				()=>session.TransitionToState(new StateMapBrowse()))
			);
		pauseView.TransitionOut(null);
	}

	private void GotoGame(){
		session.gameRoot.Resume();
		session.GotoState(new StateGameTrucking());
		viewManager.TransitionOut(pauseView);
	}

	public override void End() {
	}

	public override void Update() {
		if(Input.GetKeyDown(KeyCode.Escape)){
			GotoGame();
		}
	}

	public override IList<IDependency> GetDependencies() {
		return new IDependency[] {new GamePoolsDependency(), new GUIDependency(session)};
	}
}
