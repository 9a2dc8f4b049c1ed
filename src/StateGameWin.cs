/*
 * Handles a won level entirely in Begin. It sets the level-complete text for the animal and level
 * and records the mission as cleared with a save. It then moves to StateResult and stops the game
 * root.
 */
using System.Collections.Generic;
using Hello.Dependency;

public class StateGameWin : UDBaseState
{
	private const string RHINO_JSON_KEY = "rhino";
	private const string ELEPHANT_JSON_KEY = "elephant";
	
	private ViewResultWin winView;

	public StateGameWin()
	{
	}

	public override void Begin() {
		
		winView = session.viewManager.GetView<ViewResultWin>();
		
		string animalKey = session.gameSession.mission.gameAnimal == Mission.GameAnimal.RHINO ? RHINO_JSON_KEY : ELEPHANT_JSON_KEY;
		// levelIndex is zero-based, so one is added to get the level number shown in the key.
		int levelNumber = session.gameSession.mission.levelIndex + 1;
		
		// For example, a rhino mission with levelIndex 2 gives the key
		// "text.rhino.level_3_complete".
		winView.globalizedLevelCompleteText.key = string.Format("text.{0}.level_{1}_complete", animalKey, levelNumber);
		winView.globalizedLevelCompleteText.Validate();
		
		SetMissionCleared(session.gameSession.mission);
		session.GotoState(new StateResult());
		session.gameRoot.Die();
		session.gameRoot.Pause();
	}
	
	/// <summary>
	/// Adds the mission to the player's attributes, which the map states check to mark levels
	/// finished and unlock the next one. It then updates the star best and saves the session.
	/// </summary>
	private void SetMissionCleared(Mission mission){
		session.playerInfo.AquireAttribute(mission);
		mission.SetStarBest();
		session.Save();
	}

	public override void End() {
	}

	public override void Update() {
	}

	public override IList<IDependency> GetDependencies() {
		return new IDependency[] {new GamePoolsDependency(), new GUIDependency(session)};
	}
}
