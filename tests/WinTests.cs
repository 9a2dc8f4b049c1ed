/*
 * Wins the first level through shared helpers and checks the result screen, the stars, their
 * sounds, the save and the map afterwards. WinLevel can set an earlier no-damage best, top up the
 * flowers before one more is hit, and hit a rock before the goal. Stars reads each yellow star's
 * z, which is FRONT when the star is earned and BACK when it is not. Sounds names the star sound
 * players in the scene.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class WinTests
{
	/// <summary>
	/// z values for a star in front of its background and for a star behind it.
	/// </summary>
	private const float FRONT = -100f;
	private const float BACK = 100f;

	private static ViewResultWin view
	{
		get { return TestGame.session.viewManager.GetView<ViewResultWin>(); }
	}

	private static Mission Mission(string pName)
	{
		return AttributeDatabase.instance.GetAttribute<Mission>(pName);
	}

	private static GameHost WinLevel(bool pHitRock = false, int pFlowersBefore = 0, bool pEarlierBest = false)
	{
		GameHost host = PlayTests.StartLevel();
		TestGame.session.gameSession.mission.noDamageTakenBest = pEarlierBest;
		if (pFlowersBefore > 0)
		{
			// 34 flowers before the hit make 35, enough for the pickup star.
			TestGame.session.gameSession.flowersTaken = pFlowersBefore;
			host.Run("hit Flower");
		}
		if (pHitRock)
		{
			host.Run("hit Obstacle1");
		}
		host.Run("hit Goal(Clone)");
		host.WaitFor("StateResult");
		return host;
	}

	private static T Element<T>(string pName, View pView = null) where T : Component
	{
		return (pView ?? view).GetComponentsInChildren<T>(true).First(p => p.name == pName);
	}

	private static float[] Stars()
	{
		return new[] { "StarLevelCompleteYellow", "StarNoScarsYellow", "StarPickupsTakenYellow" }.Select(p => Element<tk2dSprite>(p).transform.localPosition.z).ToArray();
	}

	private static string[] Sounds()
	{
		return Object.FindObjectsOfType<KnodSequences.KnodSequencePlayer>().Select(p => p.name).Where(p => p.StartsWith("SoundStar")).ToArray();
	}

	[Fact]
	public void AWonLevelShowsTheResultSavesAndContinuesToTheMap()
	{
		GameHost host = WinLevel();
		// Time stands still while the result shows and runs again only after Continue.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(view.gameObject.activeSelf);
		Globalizedtk2dTextMesh text = view.GetComponentInChildren<Globalizedtk2dTextMesh>();
		Assert.Equal("text.rhino.level_1_complete", text.key);
		Assert.StartsWith("You got away!", text.GetComponent<tk2dTextMesh>().text);
		Assert.True(TestGame.session.playerInfo.OwnsAttribute(Mission("Mission_00")));
		// The won mission is in the saved player info straight away.
		Assert.Contains("\"Mission_00\"", PlayerPrefs.GetString("PlayerInfo"));
		// The six score digits, read together.
		Assert.Equal("000050", string.Concat(Enumerable.Range(1, 6).Select(p => Element<tk2dTextMesh>("Number" + p).text)));
		// A clean win with no flowers earns the level star and the no-scars star.
		Assert.Equal(new[] { FRONT, FRONT, BACK }, Stars());

		List<float> times = new List<float>();
		// Records, frame by frame over 5 s, the time at which each new star sound appears.
		for (float time = 0f; time < 5f; time += GameHost.FRAME_TIME)
		{
			if (Sounds().Length > times.Count)
			{
				times.Add(time);
			}
			host.Frame();
		}
		Assert.Equal(2, times.Count);
		Assert.Equal("SoundStarLevelCompletePool", Sounds()[0]);
		// The first sound, for the level star, comes after at least 1.5 s, and the second comes
		// 0.5 to 0.6 s later. Only the two earned stars play a sound.
		Assert.True(times[0] >= 1.5f);
		Assert.InRange(times[1] - times[0], 0.5f, 0.6f);
		Assert.Equal(0f, Time.timeScale);

		host.Run("tap ButtonContinue");
		host.WaitFor("StateMapSync");
		Assert.Equal(1f, Time.timeScale);
		// The button's level state is a private field, so it is read by reflection.
		FieldInfo state = typeof(UDButtonLevel).GetField("_state", BindingFlags.Instance | BindingFlags.NonPublic);
		Assert.Equal(new object[] { UDButtonLevel.State.FINISHED, UDButtonLevel.State.UNLOCKED, UDButtonLevel.State.LOCKED },
			Enumerable.Range(0, 3).Select(p => state.GetValue(Element<UDButtonLevel>("Level_0" + p, TestGame.session.viewManager.GetView<ViewMap>()))).ToArray());
	}

	[Theory]
	[InlineData("tap ButtonRetry", "StateGameTrucking", GameSession.GameResult.IN_PROGRESS)]
	[InlineData("key Escape", "StateMapBrowse", GameSession.GameResult.WON)]
	public void RetryPlaysTheLevelAgainAndEscapeGoesToTheMap(string pCommand, string pState, GameSession.GameResult pResult)
	{
		GameHost host = WinLevel();
		host.Run(pCommand);
		host.WaitFor(pState);
		Assert.Equal(1f, Time.timeScale);
		// Retry starts the same mission again as in progress, while Escape goes to the map and
		// keeps the WON result.
		Assert.Equal(pResult, TestGame.session.gameSession.result);
		Assert.Equal("Mission_00", TestGame.session.gameSession.mission.name);
	}

	[Theory]
	[InlineData(false, 0, false, FRONT, BACK, true, false)]
	[InlineData(true, 34, true, BACK, FRONT, true, true)]
	public void StarsComeInFrontWhenEarnedAndBestsAreKept(bool pHitRock, int pFlowersBefore, bool pEarlierBest, float pNoScars, float pPickups, bool pNoScarsBest, bool pPickupsBest)
	{
		WinLevel(pHitRock, pFlowersBefore, pEarlierBest);
		Mission mission = TestGame.session.gameSession.mission;
		// Hitting the rock puts the no-scars star behind, but an earlier best keeps
		// noDamageTakenBest set, and 35 flowers bring the pickups star to the front.
		Assert.Equal(new[] { FRONT, pNoScars, pPickups }, Stars());
		Assert.Equal(new[] { pNoScarsBest, pPickupsBest }, new[] { mission.noDamageTakenBest, mission.pickupLimitReachedBest });

		// A new host reads the same save file, so the bests must have been saved along with the
		// win.
		new GameHost();
		Assert.Equal(new[] { pNoScarsBest, pPickupsBest }, new[] { Mission("Mission_00").noDamageTakenBest, Mission("Mission_00").pickupLimitReachedBest });
	}

	[Fact]
	public void TheSaveKeepsMissionsBestsAndLanguageAcrossRuns()
	{
		GameHost host = TestGame.Start();
		host.WaitFor("StateMenu");
		UDAppSession session = TestGame.session;
		session.playerInfo.AquireAttribute(Mission("Mission_00"));
		session.playerInfo.AquireAttribute(Mission("Mission_02"));
		Mission("Mission_00").pickupLimitReachedBest = true;
		Mission("Mission_02").noDamageTakenBest = true;
		session.playerInfo.language = Globalizer.Language.SWEDISH;
		session.Save();

		new GameHost();
		PlayerInfo loaded = TestGame.session.playerInfo;
		Assert.Equal(new[] { "Mission_00", "Mission_02" }, loaded.attributes.Select(p => p.name));
		// Each mission keeps only the best set for it: Mission_00 the pickups best and Mission_02
		// the no-damage best.
		Assert.Equal(new[] { false, true, true, false }, new[] { "Mission_00", "Mission_02" }.SelectMany(p => new[] { Mission(p).noDamageTakenBest, Mission(p).pickupLimitReachedBest }));
		Assert.Equal(Globalizer.Language.SWEDISH, loaded.language);
		// The loaded language is also applied to the Globalizer.
		Assert.Equal(Globalizer.Language.SWEDISH, Globalizer.selectedLanguage);
	}
}
