/*
 * Runs the game from its autoload scene and from the attract state, checking state names and
 * views. One test adds a second autoloader once the menu runs. The other enters attract directly
 * and leaves it with Escape.
 */
using UnityEngine;
using Xunit;

public class AutoloaderTests
{
	[Fact]
	public void TheAutoloaderBootsIntoTheIntroOnlyWithoutARunner()
	{
		GameHost host = TestGame.Start("SceneAutoload");
		host.Run("wait 0.1");
		Assert.Equal("SceneBoot", Application.loadedLevelName);
		Assert.Null(Object.FindObjectOfType<StateAutoloader>());
		Assert.Equal("StateIntro", TestGame.state);
		host.WaitFor("StateMenu");

		// A session is already running, so the added autoloader must remove itself within one
		// frame without changing the state.
		new GameObject("StateAutoloader").AddComponent<StateAutoloader>().autoState = StateAutoloader.ApplicationStateEnum.INTRO_STATE;
		host.Frame();
		Assert.Null(Object.FindObjectOfType<StateAutoloader>());
		Assert.Equal("StateMenu", TestGame.state);
	}

	[Fact]
	public void TheAttractStateHidesTheViewsUntilEscape()
	{
		GameHost host = TestGame.Start();
		host.WaitFor("StateMenu");
		TestGame.session.GotoState(new StateAttract());
		host.Run("wait 0.5");
		Assert.DoesNotContain(TestGame.session.viewManager.GetComponentsInChildren<View>(), p => p.state != View.State.HIDDEN);
		host.Run("key Escape");
		Assert.Equal("StateMenu", TestGame.state);
		Assert.True(TestGame.session.viewManager.GetView<ViewMenu>().gameObject.activeSelf);
	}
}
