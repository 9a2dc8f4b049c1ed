/*
 * Checks the pause menu and the two ways out of a level through it, driving the game with host
 * commands and reading its state through TestGame. The first test pauses three ways and checks
 * that time scale and stamina stay frozen until the game resumes. The second leaves through
 * Restart or End Game and checks that every object of the old level is destroyed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PauseTests
{
	[Fact]
	public void PauseFreezesTheLevelAndResumesIt()
	{
		GameHost host = PlayTests.StartLevel();
		host.Wait(10f);
		// Each way of pausing is undone its own way: Escape resumes on a second Escape, and the
		// others resume through ButtonResume.
		foreach (string pause in new[] { "tap ButtonPause", "key Escape", "pause" })
		{
			host.Run(pause);
			Assert.Equal("StatePause", TestGame.state);
			Assert.True(TestGame.session.viewManager.GetView<ViewPause>().gameObject.activeSelf);
			Assert.Equal(0f, Time.timeScale);
			float stamina = TestGame.session.gameSession.stamina;
			// With time scale at 0, three seconds of frames must not drain any stamina.
			host.Wait(3f);
			Assert.Equal(stamina, TestGame.session.gameSession.stamina);
			host.Run(pause == "key Escape" ? "key Escape" : "tap ButtonResume");
			Assert.Equal("StateGameTrucking", TestGame.state);
			Assert.Equal(1f, Time.timeScale);
		}
		host.Run("tap ButtonSound");
		Assert.True(AudioListener.pause);
		host.Run("tap ButtonSound");
		Assert.False(AudioListener.pause);
	}

	[Theory]
	[InlineData("ButtonRestart", "StateGameTrucking", 1)]
	[InlineData("ButtonEndGame", "StateMapBrowse", 0)]
	public void RestartAndEndGameLeaveNothingOfTheOldLevel(string pButton, string pState, int pLevels)
	{
		GameHost host = PlayTests.StartLevel();
		host.Wait(10f);
		GameSession game = TestGame.session.gameSession;
		// Destroyed engine objects compare equal to null, so this list holds what the check after
		// leaving expects to find gone.
		List<Object> level = new List<Object> { TestGame.session.gameRoot, TestGame.session.chunkTerrainTheme, TestGame.session.chunkLevelDesign, GameObject.FindGameObjectWithTag("StartSceneCamera") };
		level.AddRange(Object.FindObjectsOfType<RoadEntity>());
		level.AddRange(Object.FindObjectsOfType<EvilPoacher>());
		level.AddRange(Object.FindObjectsOfType<ChunkTerrain>());
		Assert.Single(Object.FindObjectsOfType<EvilPoacher>());
		host.Play("tap ButtonPause", "tap " + pButton);
		host.WaitFor(pState);
		Assert.All(level, p => Assert.True(p == null));
		Assert.Equal(1f, Time.timeScale);
		// Restart builds exactly one new set of level pieces and End Game builds none, and no
		// poacher is left in either case.
		Assert.Equal(new[] { pLevels, pLevels, pLevels, pLevels, 0 }, new[] { Object.FindObjectsOfType<GameRoot>().Length, Object.FindObjectsOfType<ChunkSpawnerGraphic>().Length, Object.FindObjectsOfType<ChunkSpawnerDifficulty>().Length, Object.FindObjectsOfType<GoalEntity>().Length, Object.FindObjectsOfType<EvilPoacher>().Length });
		if (pLevels == 1)
		{
			Assert.NotSame(game, TestGame.session.gameSession);
			Assert.Equal(game.STAMINA_LEVEL_START, TestGame.session.gameSession.stamina, 2);
		}
	}
}
