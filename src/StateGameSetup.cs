/*
 * Builds the world for a new run. It hides all views and sets up the game root with the session,
 * theme, level design and HUD. It binds the steer buttons, then on its first Update moves to
 * StateGameTrucking.
 */
using System.Collections.Generic;
using Hello.Dependency;

public class StateGameSetup : UDBaseState
{
	public override void Begin()
	{
		ViewHUD view = viewManager.GetView<ViewHUD>();
		viewManager.SetShowingViews(new View[]{});
		session.gameRoot.Setup(session, session.gameSession, session.chunkTerrainTheme, session.chunkLevelDesign, view);
		// currentPlayer is read after Setup, so the held-down handlers target the player as Setup
		// left it.
		view.buttonSteerLeft.onHeldDown = session.gameRoot.currentPlayer.TurnLeft;
		view.buttonSteerRight.onHeldDown = session.gameRoot.currentPlayer.TurnRight;
	}

	public override void End()
	{
	}

	public override void Update()
	{
		session.GotoState(new StateGameTrucking());
	}

	public override IList<IDependency> GetDependencies()
	{
		return new IDependency[]
		{
			new GUIDependency(this.session),
			new ChunkThemeDependency(this.session, base.session.gameSession.mission),
			new ChunkDifficultyDependency(this.session),
			new GameRootDependency(this.session),
			new GamePoolsDependency()
		};
	}
}
