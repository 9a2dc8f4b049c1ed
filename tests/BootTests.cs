using Xunit;

public class BootTests
{
	[Fact]
	public void TheGameBootsThroughTheSplashToTheMenu()
	{
		GameHost host = TestGame.Start();
		host.WaitFor("StateIntro");
		host.WaitFor("StateMenu");
		Assert.True(TestGame.session.viewManager.GetView<ViewMenu>().gameObject.activeSelf);
	}
}
