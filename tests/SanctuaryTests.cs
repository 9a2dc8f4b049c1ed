/*
 * Tests the sanctuary screen, reached both from the menu and after the last level, checking its
 * buttons, texts, music toggle, dancing animators and the way back. StartAtMenu can first save
 * every mission as done and restart the host, so the menu reads that save.
 * ContinueAfterTheLastLevel puts the session in the state that StateResult's Continue leaves.
 * Element, Playing and Dancing read the sanctuary view, the music handler's audio sources and each
 * creature animator.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SanctuaryTests
{
	private static GameHost StartAtMenu(bool pAllLevelsDone)
	{
		GameHost host = TestGame.Start();
		host.WaitFor("StateMenu");
		if (pAllLevelsDone)
		{
			// Every mission in the attribute database is acquired except DemoMission.
			foreach (Mission mission in AttributeDatabase.instance.attributes.OfType<Mission>().Where(p => p.name != "DemoMission"))
			{
				TestGame.session.playerInfo.AquireAttribute(mission);
			}
			TestGame.session.Save();
			// A new host made without TestGame.Start keeps the same PLAYERPREFS_PATH, so it loads
			// the save just written.
			host = new GameHost();
			host.WaitFor("StateMenu");
		}
		return host;
	}

	/// <summary>
	/// Enters the sanctuary as StateResult's Continue does after the fifth level.
	/// </summary>
	private static void ContinueAfterTheLastLevel(GameHost pHost)
	{
		UDAppSession session = TestGame.session;
		// A fresh GameSession on Mission_04; Play Again later has to restart this same mission.
		session.gameSession = new GameSession { mission = AttributeDatabase.instance.GetAttribute<Mission>("Mission_04") };
		session.viewManager.SetShowingViews(new View[] { session.viewManager.GetView<ViewSanctuary>() });
		MusicHandler.instance.PlayMenuMusic();
		session.GotoState(new StateSanctuary(false));
		// One second lets the sanctuary set itself up before the test reads it.
		pHost.Run("wait 1");
	}

	private static T Element<T>(string pName) where T : Component
	{
		return TestGame.session.viewManager.GetView<ViewSanctuary>().GetComponentsInChildren<T>(true).First(p => p.name == pName);
	}

	private static bool Playing(string pMusic)
	{
		return MusicHandler.instance.transform.Find(pMusic).GetComponent<AudioSource>().isPlaying;
	}

	private static bool[] Dancing()
	{
		// Gives one entry per CreatureAnimatorController in the scene, true while that animator's
		// named bool is set.
		return UnityEngine.Object.FindObjectsOfType<CreatureAnimatorController>().Select(p => p.GetComponent<Animator>().GetBool("Avicii")).ToArray();
	}

	[Fact]
	public void TheSanctuaryFromTheMenuTogglesTheMusicAndReturnsToTheMenu()
	{
		GameHost host = StartAtMenu(true);
		// Fog is turned off first, so fog being on afterwards shows that the sanctuary set it.
		RenderSettings.fog = false;
		host.Run("tap ButtonSanctuary");
		host.WaitFor("StateSanctuary");
		host.Run("wait 1");
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<SanctuaryRoot>());
		Assert.True(RenderSettings.fog);
		// The game root is deactivated, not destroyed, while the sanctuary shows, and it is active
		// again after the return to the menu.
		Assert.False(TestGame.session.gameRoot.gameObject.activeSelf);
		Assert.True(Element<UDButton>("ButtonMenu").gameObject.activeSelf);
		Assert.False(Element<UDButton>("ButtonPlayAgain").gameObject.activeSelf);
		Assert.Equal("Play Jalvoria", Element<tk2dTextMesh>("Text").text);
		Assert.Equal("The rhino is safe in the sanctuary. Your support keeps the rangers here.", Element<tk2dTextMesh>("InfoText").text);
		Assert.True(Playing("MenuMusic"));

		// The first toggle starts the other music, stops the menu music and sets each creature
		// dancing. A second toggle stops the dancing.
		host.Play("tap ButtonToggleMusic", "wait 1");
		Assert.True(MusicHandler.instance.jalvoriaMusicEnabled);
		Assert.True(Playing("JalvoriaMusic") && !Playing("MenuMusic"));
		Assert.Equal(new[] { true, true }, Dancing());
		Assert.Equal("Play original music", Element<tk2dTextMesh>("Text").text);
		host.Run("tap ButtonToggleMusic");
		Assert.Equal(new[] { false, false }, Dancing());
		// After a third toggle, the other music plays at volume 0.5 and the menu music stays off.
		host.Play("tap ButtonToggleMusic", "wait 1");
		Assert.Equal(0.5f, MusicHandler.instance.transform.Find("JalvoriaMusic").GetComponent<AudioSource>().volume);
		Assert.False(Playing("MenuMusic"));

		// The donate button opens its link, which shows up in the game's printed output as an
		// OpenURL line.
		Assert.Contains("OpenURL: https://foundation.example/get-involved/donations/support-foundation/", TestGame.Log(() => host.Run("tap ButtonDonate")));

		host.Run("tap ButtonMenu");
		host.WaitFor("StateMenu");
		// A tenth of a second lets the sanctuary root be destroyed after the state change.
		host.Run("wait 0.1");
		Assert.Null(UnityEngine.Object.FindObjectOfType<SanctuaryRoot>());
		Assert.True(TestGame.session.gameRoot.gameObject.activeSelf);
	}

	[Fact]
	public void AfterTheLastLevelPlayAgainRestartsTheLevelWithNatureMusic()
	{
		GameHost host = StartAtMenu(false);
		ContinueAfterTheLastLevel(host);
		// When entered after the last level, Play Again takes the place of the Menu button.
		Assert.False(Element<UDButton>("ButtonMenu").gameObject.activeSelf);
		Assert.True(Element<UDButton>("ButtonPlayAgain").gameObject.activeSelf);
		Mission mission = TestGame.session.gameSession.mission;

		// The music is switched on when Play Again is tapped, and game setup turns it off again
		// and plays the nature music.
		host.Run("tap ButtonToggleMusic");
		host.Run("tap ButtonPlayAgain");
		host.WaitFor("StateGameSetup");
		Assert.Same(mission, TestGame.session.gameSession.mission);
		Assert.False(MusicHandler.instance.jalvoriaMusicEnabled);
		Assert.Null(UnityEngine.Object.FindObjectOfType<SanctuaryRoot>());
		Assert.True(TestGame.session.gameRoot.gameObject.activeSelf);
		host.Run("wait 1");
		Assert.True(Playing("NatureMusic") && !Playing("JalvoriaMusic") && !Playing("MenuMusic"));
	}

	[Theory]
	[InlineData(Mission.GameAnimal.RHINO, true, "button.original", "text.rhino.sanctuary_text_avicii")]
	[InlineData(Mission.GameAnimal.ELEPHANT, false, "button.avicii", "text.elephant.sanctuary_text")]
	[InlineData(Mission.GameAnimal.ELEPHANT, true, "button.original", "text.elephant.sanctuary_text_avicii")]
	public void TheTextsFollowTheMapsAnimalAndTheMusic(Mission.GameAnimal pAnimal, bool pJalvoria, string pMusicKey, string pInfoKey)
	{
		GameHost host = StartAtMenu(false);
		TestGame.session.sanctuaryAnimal = pAnimal;
		ContinueAfterTheLastLevel(host);
		if (pJalvoria)
		{
			host.Run("tap ButtonToggleMusic");
		}
		// The text keys follow sanctuaryAnimal and whether the other music is on, and the shown
		// info text is the database string for its key.
		Assert.Equal(pMusicKey, Element<Globalizedtk2dTextMesh>("Text").key);
		Assert.Equal(pInfoKey, Element<Globalizedtk2dTextMesh>("InfoText").key);
		Assert.Equal(GlobalizationStringDatabase.instance.GetString(pInfoKey), Element<tk2dTextMesh>("InfoText").text);
	}
}
