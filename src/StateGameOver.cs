/*
 * Shows the lose screen after a run. Begin loads the "SceneGameOver" scene additively and queues a
 * chain that waits for that load to finish. The chain then sets up the GameOverRoot with the
 * mission, deactivates the game root and wires the lose view's buttons. Update has to pump the
 * chain for any of this to happen. End reverses the setup by reactivating the game root and
 * tearing down the game-over scene root.
 */
using System.Collections.Generic;
using Hello;
using Hello.ChainReaction;
using Hello.Dependency;
using UnityEngine;

public class StateGameOver : UDBaseState
{
	private ViewResultLose loseView;

	private GameOverRoot gameOverRoot;

	private ChainReaction _chain = new ChainReaction();

	public override void Begin() {
		Debug.Log("Starting loading scene game over");
		AsyncOperation asyncOp = Application.LoadLevelAdditiveAsync("SceneGameOver");
		// The chain only moves on when Update calls it, so the next action runs on a frame after
		// the additive load reports done, when GameOverRoot can be found.
		_chain.WaitUntil(()=>{return asyncOp.isDone;});
		
		_chain.AddAction(()=>{
			gameOverRoot = GameObject.FindObjectOfType<GameOverRoot>();
			gameOverRoot.Initialize(session.gameSession.mission);
			session.gameRoot.Deactivate();
			
			loseView = viewManager.GetView<ViewResultLose>();
			loseView.buttonExit.onClicked = GotoBrowseMap;
			loseView.buttonRetry.onClicked = RestartGame;
			loseView.buttonMakeDonation.onClicked = GotoDonation;
		});
	}
	
	private void TeardownGameOverRoot(){
		gameOverRoot.Teardown();
	}

	private void GotoBrowseMap ()
	{
		MusicHandler.instance.PlayMenuMusic();
		session.TransitionToState(new StateGameTeardown( () => session.GotoState(new StateMapBrowse())));
	}

	/// <summary>
	/// Replaces the session with a new GameSession that keeps only the current mission, so a retry
	/// does not inherit the lost run's other values.
	/// </summary>
	private void SetupGameSession(){
		session.gameSession = new GameSession {
			mission = session.gameSession.mission,
		};
	}

	private void RestartGame(){
		SetupGameSession();
		MusicHandler.instance.PlayNatureMusic();
		session.TransitionToState(new StateGameTeardown( () => session.GotoState(new StateGameSetup())));
	}

	private void GotoDonation ()
	{
		Application.OpenURL("https://donate.example/support/");
	}

	public override void End() {
		session.gameRoot.Activate();
		TeardownGameOverRoot();
		
		viewManager.GetView<ViewHUD>().background = new Color(0f, 0f, 0f, 0f);
	}

	public override void Update() {
		_chain.Update();
	}

	public override IList<IDependency> GetDependencies() {
		return new IDependency[] {new GamePoolsDependency(), new GUIDependency(session)};
	}
}
