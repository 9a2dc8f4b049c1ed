/*
 * Sets up the start-screen scene in the game root, then moves straight to StateMenu. Its
 * dependencies load the theme of the "DemoMission" mission.
 */
using System.Collections.Generic;
using Hello.Dependency;

public class StateMenuSetup : UDBaseState
{
	public StateMenuSetup() {
	}

	public override void Begin() {
		session.gameRoot.SetupStartScreen(session.gameSession, session.chunkTerrainTheme);
		session.GotoState(new StateMenu());
	}

	public override void End() {
	}

	public override void Update() {
	}

	public override IList<IDependency> GetDependencies() {
		return new IDependency[] {new GUIDependency(session), new GamePoolsDependency(), new ChunkThemeDependency(session, AttributeDatabase.instance.GetAttribute<Mission>("DemoMission")), new GameRootDependency(session)};
	}
}
