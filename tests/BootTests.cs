/*
 * Boots the game with the log captured, then checks that the menu view is active, a GameRoot
 * exists, and that neither an error nor a validation failure for the listed data assets was
 * logged.
 */
using Xunit;

public class BootTests
{
	[Fact]
	public void TheGameBootsThroughTheSplashToTheMenu()
	{
		string log = TestGame.Log(() =>
		{
			GameHost host = TestGame.Start();
			host.WaitFor("StateIntro");
			host.WaitFor("StateMenu");
		});
		Assert.True(TestGame.session.viewManager.GetView<ViewMenu>().gameObject.activeSelf);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<GameRoot>());
		Assert.DoesNotContain("Error:", log);
		Assert.DoesNotMatch(@"Validation failed: .*\((AttributeDatabase|GlobalizationStringDatabase|Dialogue_\w+|Mission_\d+|DemoMission)\)", log);
	}
}
