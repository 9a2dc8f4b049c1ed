/*
 * Covers the menu: the info view on the way to the map, the sanctuary button that needs every
 * mission done, and the quit prompt on Escape. StartAtMenu can mark every mission except
 * DemoMission as acquired, save, and restart the host so the menu reads the saved progress.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	private static GameHost StartAtMenu(bool pAllLevelsDone = false)
	{
		GameHost host = TestGame.Start();
		if (pAllLevelsDone)
		{
			host.WaitFor("StateMenu");
			foreach (Mission mission in AttributeDatabase.instance.attributes.OfType<Mission>().Where(p => p.name != "DemoMission"))
			{
				TestGame.session.playerInfo.AquireAttribute(mission);
			}
			TestGame.session.Save();
			host = new GameHost();
		}
		host.WaitFor("StateMenu");
		return host;
	}

	private static T View<T>() where T : View
	{
		return TestGame.session.viewManager.GetView<T>();
	}

	private static T Element<T>(string pName) where T : Component
	{
		return TestGame.session.viewManager.GetComponentsInChildren<T>(true).First(p => p.name == pName);
	}

	private static AudioSource Music(string pName)
	{
		return MusicHandler.instance.transform.Find(pName).GetComponent<AudioSource>();
	}

	[Fact]
	public void TheMenuLeadsThroughItsInfoToTheMap()
	{
		GameHost host = StartAtMenu();
		host.Play("tap ButtonStart", "wait 0.1");
		Assert.Equal(global::View.State.HIDING, View<ViewMenu>().state);
		Assert.True(View<ViewMenuInfo>().gameObject.activeSelf);
		// Nature music is started here, so the later checks show that reaching the map switches
		// back to the menu music.
		MusicHandler.instance.PlayNatureMusic();
		host.Play("wait 1", "tap ButtonForward");
		host.WaitFor("StateMapSync");
		host.Run("wait 1");
		Assert.True(Music("MenuMusic").isPlaying);
		Assert.False(Music("NatureMusic").isPlaying);
		Assert.True(View<ViewMap>().gameObject.activeSelf);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TheSanctuaryButtonShowsOnlyWhenAllLevelsAreDone(bool pAllLevelsDone)
	{
		GameHost host = StartAtMenu(pAllLevelsDone);
		Assert.Equal(pAllLevelsDone, Element<UDButton>("ButtonSanctuary").gameObject.activeSelf);
		if (pAllLevelsDone)
		{
			host.Run("tap ButtonSanctuary");
			// The tap first passes through the load state before reaching the sanctuary.
			Assert.Equal("StateLoad", TestGame.state);
			host.WaitFor("StateSanctuary");
		}
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void EscapeAsksBeforeQuitting(bool pCancel)
	{
		GameHost host = StartAtMenu();
		host.Run("key Escape");
		Assert.Equal("StateConfirm", TestGame.state);
		Assert.Equal("Do you want to quit the game?", Element<tk2dTextMesh>("Question").text);
		if (pCancel)
		{
			host.Run("tap ButtonCancel");
			Assert.Equal("StateMenu", TestGame.state);
			host.Run("key Escape");
		}
		// OK on the quit prompt makes Run return false. With pCancel the prompt was dismissed and
		// reopened first, so OK quits either way.
		Assert.False(host.Run("tap ButtonOK"));
	}
}
