/*
 * Loses Level_00 by draining stamina, then follows the game over flow: the fade to black, the game
 * over scene with the chosen animal's figures, the donation link, and the Map and Retry buttons.
 * LoseLevel starts from the menu, can switch to the elephant on the map, plays the level and waits
 * for the result state.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LoseTests
{
	/// <summary>
	/// Plays Level_00 from the map with the chosen animal and drains the stamina until the level is lost.
	/// </summary>
	private static GameHost LoseLevel(bool pElephant = false)
	{
		GameHost host = TestGame.Start();
		host.WaitFor("StateMenu");
		host.Play("tap ButtonStart", "wait 1", "tap ButtonForward");
		host.WaitFor("StateMapBrowse");
		if (pElephant)
		{
			host.Run("tap ButtonSwitchAnimal");
		}
		host.Play("tap Level_00", "wait 1", "tap ButtonPlay");
		host.WaitFor("StateGameTrucking");
		// Taking a whole 1 of stamina at once must end the run and move to the result state.
		TestGame.session.gameRoot.ChangeStamina(-1f);
		host.WaitFor("StateResult");
		return host;
	}

	private static T View<T>() where T : View
	{
		return TestGame.session.viewManager.GetView<T>();
	}

	private static GameOverRoot gameOverRoot
	{
		get { return UnityEngine.Object.FindObjectOfType<GameOverRoot>(); }
	}

	[Fact]
	public void ALostLevelFadesToTheGameOverSceneAndGoesBackToTheMap()
	{
		GameHost host = LoseLevel();
		Assert.NotEmpty(View<ViewResultLose>().GetComponentsInChildren<tk2dTextMesh>(true).First().text);
		KnodSequences.KnodSequencePlayer fade = View<ViewHUD>().GetComponentsInChildren<KnodSequences.KnodSequencePlayer>().First(p => p.name == "FadeToBlack");
		Assert.True(fade.isPlaying);
		// During the fade the lose view already holds its text but stays inactive until the game
		// over state.
		Assert.False(View<ViewResultLose>().gameObject.activeSelf);

		host.WaitFor("StateGameOver", 1.5f);
		Assert.False(fade.isPlaying);
		Assert.True(View<ViewResultLose>().gameObject.activeSelf);
		host.Wait(1f);
		Assert.False(View<ViewHUD>().gameObject.activeSelf);
		Assert.NotNull(gameOverRoot);
		Assert.False(TestGame.session.gameRoot.gameObject.activeSelf);
		Assert.Null(UnityEngine.Object.FindObjectOfType<ChunkSpawnerDifficulty>());

		// Console output is captured only around the tap; the link shows up as an "OpenURL:" line
		// printed there.
		TextWriter output = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		host.Run("tap ButtonMakeADonation");
		Console.SetOut(output);
		Assert.Contains("OpenURL: https://", printed.ToString());
		// Opening the link leaves the game over state unchanged.
		Assert.Equal("StateGameOver", TestGame.state);

		host.Run("tap ButtonMap");
		host.WaitFor("StateMapBrowse");
		Assert.Null(gameOverRoot);
		Assert.Null(TestGame.session.gameRoot);
		Assert.True(View<ViewMap>().gameObject.activeSelf);
	}

	[Theory]
	[InlineData(false, "rhino", 16)]
	[InlineData(true, "elephant", 9)]
	public void TheGameOverSceneShowsOnlyTheChosenAnimalAndRetryPlaysAgain(bool pElephant, string pAnimal, int pTexts)
	{
		GameHost host = LoseLevel(pElephant);
		string key = View<ViewResultLose>().GetComponentsInChildren<Globalizedtk2dTextMesh>(true).First().key;
		Assert.StartsWith("text." + pAnimal + ".level_failed_", key);
		// The key ends in an index that must lie between 1 and the animal's count: 16 for the
		// rhino, 9 for the elephant.
		Assert.InRange(int.Parse(key.Substring(key.LastIndexOf('_') + 1)), 1, pTexts);

		host.WaitFor("StateGameOver", 1.5f);
		// One more frame lets the scene apply the chosen animal before the figures are read.
		host.Frame();
		Assert.Equal(new[] { !pElephant, !pElephant, pElephant, pElephant },
			new[] { "RhinoEnd", "RhinoBabyEnd", "ElephantEnd", "ElephantBabyEnd" }.Select(p => gameOverRoot.transform.Find(p).gameObject.activeSelf));

		host.Run("tap ButtonRetry");
		host.WaitFor("StateGameTrucking");
		Assert.Null(gameOverRoot);
		Assert.True(TestGame.session.gameRoot.gameObject.activeInHierarchy);
		Assert.Equal(pElephant ? Mission.GameAnimal.ELEPHANT : Mission.GameAnimal.RHINO, TestGame.session.gameSession.mission.gameAnimal);
		Assert.Equal(GameSession.GameResult.IN_PROGRESS, TestGame.session.gameSession.result);
	}
}
