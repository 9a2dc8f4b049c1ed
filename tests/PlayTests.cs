/*
 * Plays the first map level through host commands such as tap, hit, hold and wait, and checks
 * stamina, pickups, boosts, poachers, the result and extra lives against the GameSession
 * constants. StartLevel is shared with the other test classes. Each test starts from it with a
 * fresh save and reads the session through the game and player properties.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests
{
	/// <summary>
	/// Starts the game and plays Level_00 from the menu through the map and its preview.
	/// </summary>
	internal static GameHost StartLevel()
	{
		GameHost host = TestGame.Start();
		host.WaitFor("StateMenu");
		host.Play("tap ButtonStart", "wait 1", "tap ButtonForward");
		host.WaitFor("StateMapBrowse");
		host.Play("tap Level_00", "wait 1", "tap ButtonPlay");
		host.WaitFor("StateGameTrucking");
		return host;
	}

	/// <summary>
	/// Read on each use, because a restart puts a new GameSession in the session.
	/// </summary>
	private static GameSession game
	{
		get { return TestGame.session.gameSession; }
	}

	private static PlayerAnimal player
	{
		get { return Object.FindObjectOfType<PlayerAnimal>(); }
	}

	[Fact]
	public void ALevelPlaysFromThePreviewToTheGoal()
	{
		GameHost host = StartLevel();
		ViewHUD hud = TestGame.session.viewManager.GetView<ViewHUD>();
		Assert.True(hud.gameObject.activeSelf);
		// Only the rhino boost button shows on this level, and the elephant one is hidden.
		Assert.Equal(new[] { true, false }, new[] { "ButtonRhinoBoost", "ButtonElephantBoost" }.Select(p => hud.GetComponentsInChildren<tk2dSprite>(true).First(q => q.name == p).renderer.enabled));
		Assert.Equal(game.STAMINA_LEVEL_START, game.stamina, 2);
		float stamina = game.stamina;
		// The wait and the hold make two seconds of play, so stamina moves by twice the per-second
		// loss, and the hold steers the player left of x -1.
		host.Play("wait 1", "hold ButtonSteerLeft 1");
		Assert.Equal(stamina + 2f * game.STAMINA_LOSS_PER_SECOND, game.stamina, 2);
		Assert.Equal(game.stamina, hud.GetComponentInChildren<StaminaBar>().normalizedProgress);
		Assert.True(player.transform.position.x < -1f);

		// After two flowers, the boost sets stamina to the after-boost level and makes the player
		// boosting and invulnerable.
		host.Play("hit Flower", "hit SuperFlower", "tap ButtonBoost");
		Assert.Equal(2, game.flowersTaken);
		Assert.Equal(game.STAMINA_LEVEL_AFTER_BOOST, game.stamina, 2);
		Assert.True(player.isBoosting && player.isInvulnerable);
		// A rock hit during the boost keeps noDamageTaken, and five seconds later the boost is
		// over.
		host.Play("hit Obstacle1", "wait 5");
		Assert.True(game.mission.noDamageTaken);
		Assert.False(player.isBoosting || player.isInvulnerable);

		stamina = game.stamina;
		host.Play("hit Obstacle1");
		Assert.Equal(stamina + game.OBSTACLE_DAMAGE, game.stamina, 2);
		Assert.False(game.mission.noDamageTaken);
		// Waiting 4.5 s here brings the first poacher into play, so poachersInUse holds exactly
		// one.
		host.Play("hit SuperFlower", "wait 4.5");
		Assert.Single(TestGame.session.gameRoot.poachersInUse);
		stamina = game.stamina;
		host.Play("hit EvilPoacher(Clone)");
		Assert.Equal(stamina + game.POACHER_CAR_DAMAGE, game.stamina, 2);

		host.Play("hit Goal(Clone)");
		Assert.Equal(GameSession.GameResult.WINNING, game.result);
		host.WaitFor("StateResult");
	}

	[Theory]
	[InlineData("Flower", 0.6f, 1, true)]
	[InlineData("SuperFlower", 1f, 1, true)]
	[InlineData("Obstacle1", 0.3f, 0, false)]
	public void EachPickupAndRockChangesStamina(string pName, float pStamina, int pFlowers, bool pNoDamage)
	{
		GameHost host = StartLevel();
		// Starting from 0.5, each case moves stamina by its pickup or rock: Flower to 0.6,
		// SuperFlower to 1 and the rock to 0.3. Only the flowers count in flowersTaken.
		game.stamina = 0.5f;
		host.Run("hit " + pName);
		Assert.Equal(pStamina, game.stamina, 2);
		Assert.Equal(pFlowers, game.flowersTaken);
		Assert.Equal(pNoDamage, game.mission.noDamageTaken);
	}

	[Theory]
	[InlineData("Flower", 33, false)]
	[InlineData("Flower", 34, true)]
	public void ThePickupStarNeedsSeventyPercentOfTheFlowers(string pName, int pTaken, bool pReached)
	{
		GameHost host = StartLevel();
		// With 33 taken, the hit makes 34 and the star is not reached; with 34 taken, it makes 35
		// and the star is reached.
		game.flowersTaken = pTaken;
		host.Run("hit " + pName);
		Assert.Equal(pReached, game.mission.pickupLimitReached);
	}

	[Fact]
	public void PoachersComeAfterTheDelayAtMostTheMissionsNumberAndTheirShotsDrain()
	{
		GameHost host = StartLevel();
		Mission mission = game.mission;
		// Half a second before minDurationToFirstEvilPoacher no poacher is in use, and at the
		// delay exactly one is.
		host.Wait(mission.minDurationToFirstEvilPoacher - 0.5f);
		Assert.Empty(TestGame.session.gameRoot.poachersInUse);
		host.Wait(0.5f);
		Assert.Single(TestGame.session.gameRoot.poachersInUse);
		game.stamina = 1f;
		host.Wait(2f);
		// From 1, stamina loses two seconds of running down plus one shot's drain, so the poacher
		// fires once in those two seconds.
		Assert.Equal(1f + 2f * game.STAMINA_LOSS_PER_SECOND - game.POACHER_DRAIN_PER_SHOT, game.stamina, 2);
		// Stamina is refilled each second so the level is not lost while three spawn intervals
		// pass. The poacher count then stops at maxSimultaneousEvilPoachers.
		for (float time = 0f; time < 3f * mission.spawnEvilPoacherInterval; time++)
		{
			game.stamina = 1f;
			host.Wait(1f);
		}
		Assert.Equal(mission.maxSimultaneousEvilPoachers, Object.FindObjectsOfType<EvilPoacher>().Length);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TheGoalWinsAndRunningOutLosesAfterTheirTimes(bool pGoal)
	{
		GameHost host = StartLevel();
		if (pGoal)
		{
			host.Run("hit Goal(Clone)");
		}
		else
		{
			// A tiny stamina runs out within one frame, which starts the losing phase.
			game.stamina = 0.0001f;
			host.Frame();
		}
		float time = pGoal ? game.WINNING_TIME : game.LOSING_TIME;
		Assert.Equal(pGoal ? GameSession.GameResult.WINNING : GameSession.GameResult.LOSING, game.result);
		// The result stays WINNING or LOSING until its time is up, then turns WON or LOST, and
		// StateResult follows within 0.1 s.
		host.Wait(time - 0.1f);
		Assert.Equal(pGoal ? GameSession.GameResult.WINNING : GameSession.GameResult.LOSING, game.result);
		host.Wait(0.1f);
		Assert.Equal(pGoal ? GameSession.GameResult.WON : GameSession.GameResult.LOST, game.result);
		host.WaitFor("StateResult", 0.1f);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void RunningOutUsesAnExtraLifeOnlyWhenOneIsOwned(int pLives)
	{
		GameHost host = StartLevel();
		// With an extra life owned, running out spends it, keeps the level in progress and refills
		// stamina to about 1. Without one, the level is lost. The balance ends at 0 either way.
		Unibiller.CreditBalance(Store.ID_EXTRA_LIVES, pLives);
		game.stamina = 0.0001f;
		host.Wait(2f);
		Assert.Equal(0m, Unibiller.GetCurrencyBalance(Store.ID_EXTRA_LIVES));
		Assert.Equal(pLives == 0 ? GameSession.GameResult.LOST : GameSession.GameResult.IN_PROGRESS, game.result);
		Assert.Equal(pLives == 0 ? 0f : 1f, game.stamina, 1);
	}
}
