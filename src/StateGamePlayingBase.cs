/*
 * Base class for the in-game states. Begin shows only the HUD, binds its buttons and picks rhino
 * or elephant icons for the mission's animal. Update runs every frame: it polls keys, then polls
 * the session result and leaves for the lose or win state after stopping sounds. Escape and
 * application pause both go to StatePause.
 */
using System.Collections.Generic;
using Hello.Dependency;
using UnityEngine;

public abstract class StateGamePlayingBase : UDBaseState
{
	protected ViewHUD hud;	

	protected StateGamePlayingBase() {
	}

	protected void ToggleSound ()
	{
		AudioListener.pause = !AudioListener.pause;
	}

	public override void OnApplicationPause(bool pauseStatus) {
		PauseGame();
	}

	protected void PauseGame ()
	{
		session.GotoState(new StatePause());
	}

	/// <summary>
	/// Unlike WinGame, this does not change state; the move to StateGameLose happens in Update once
	/// the session result reads LOST.
	/// </summary>
	protected void LoseGame ()
	{
		PauseGameEffects();
	}

	protected void WinGame ()
	{
		PauseGameEffects();
		session.GotoState(new StateGameWin());
	}

	public override void Begin() {
		viewManager.SetShowingViews(new View[] {hud = viewManager.GetView<ViewHUD>()});
		
		hud.buttonSound.onClicked = ToggleSound;
		hud.buttonPause.onClicked = PauseGame;
		hud.buttonBoost.onClicked = Boost;
		hud.ResetBoostButton();
		
		SetAnimalIcons(session.gameSession.mission.gameAnimal);
	}

	private void SetAnimalIcons(Mission.GameAnimal pAnimal){
		// Each icon pair is toggled together, so exactly one of rhino or elephant is visible; any
		// animal other than RHINO shows the elephant icons.
		bool showRhino = pAnimal == Mission.GameAnimal.RHINO;
		hud.boostIconRhino.renderer.enabled = showRhino;
		hud.boostIconElephant.renderer.enabled = !showRhino;
		hud.extraLivesRhinoIcon.renderer.enabled = showRhino;
		hud.extraLivesElephantIcon.renderer.enabled = !showRhino;			
	}

	public override void Update() {
		// Space forces stamina to zero.
		if (Input.GetKeyDown(KeyCode.Space)) {
			session.gameSession.stamina = 0f;
		}
		
		if (Input.GetKeyDown(KeyCode.Escape)) {
			PauseGame();
		}
		
		// Holding Up or W calls Boost every frame while stamina is at least
		// SHOW_BOOST_BUTTON_LIMIT; Boost's guard drops the repeat calls while the player is
		// already boosting.
		if ((Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W)) && (session.gameSession.stamina >= session.gameSession.SHOW_BOOST_BUTTON_LIMIT)) {
			Boost();
		}
		
		GameSession.GameResult gameResult = session.gameSession.result;
		// Any result other than LOST or WON, such as IN_PROGRESS, falls through and the state
		// stays as it is.
		switch (gameResult) {
			case GameSession.GameResult.LOST:
				PauseGameEffects();
				session.GotoState(new StateGameLose());
				break;
				
			case GameSession.GameResult.WON:
				PauseGameEffects();
				session.GotoState(new StateGameWin());
				break;
		}
	}

	public void PauseGameEffects() {
		session.gameRoot.currentPlayer.StopSounds();
		StopPoacherGunSound();
	}

	/// <summary>
	/// Calls Die on every EvilPoacher in the scene, which removes the shooters rather than only
	/// muting them.
	/// </summary>
	public void StopPoacherGunSound() {
		EvilPoacher[] evilPoacherArray = GameObject.FindObjectsOfType<EvilPoacher>();
		for (int i = 0; i < evilPoacherArray.Length; i++) {
			evilPoacherArray[i].Die();
		}
	}

	public void Boost ()
	{
		// Boosting is refused once the game has ended or while a boost is still running, so a held
		// key cannot stack boosts.
		if (session.gameSession.result != GameSession.GameResult.IN_PROGRESS
			|| session.gameRoot.currentPlayer.isBoosting) {
			return;
		}

		// The HUD gets the stamina after and before the cost: with stamina 50 and BOOST_COST 20 it
		// receives (30, 50).
		hud.Boost(session.gameSession.stamina - session.gameSession.BOOST_COST, session.gameSession.stamina);
		session.gameRoot.Boost();
		hud.boostGageMeter.StartBoostGageMeter(session.gameSession, hud);
	}

	public override void End() {
	}

	public override IList<IDependency> GetDependencies() {
		return new IDependency[] {
			new GUIDependency(session), new ChunkThemeDependency(session, session.gameSession.mission), new ChunkDifficultyDependency(session), new GameRootDependency(session), new GamePoolsDependency()};
	}
}
