using KnodSequences;
using UnityEngine;
using Xunit;

public class LibraryTests
{
	[Fact]
	public void TheSessionSavesProgressAndANewSessionLoadsIt()
	{
		GameHost host = TestGame.Start();
		host.WaitFor("StateMenu");
		Mission mission = AttributeDatabase.instance.GetAttribute<Mission>("Mission_01");
		mission.noDamageTakenBest = true;
		TestGame.session.playerInfo.AquireAttribute(mission);
		TestGame.session.Save();
		mission.noDamageTakenBest = false;

		PlayerInfo loaded = new UDAppSession().playerInfo;
		Assert.True(loaded.OwnsAttribute(mission));
		Assert.True(mission.noDamageTakenBest);
		Assert.False(mission.pickupLimitReachedBest);
		Assert.Equal(TestGame.session.playerInfo.language, loaded.language);
	}

	[Fact]
	public void APlayerEndsItsSequencesOnRealTimeWhilePaused()
	{
		Host.Reset();
		KnodSequencePlayer player = new GameObject("Player").AddComponent<KnodSequencePlayer>();
		GameObject delay = new GameObject("Delay");
		delay.SetActive(false);
		delay.transform.parent = player.transform;
		GameObject enable = new GameObject("Enable");
		enable.transform.parent = delay.transform;
		Renderer renderer = new GameObject("Art").AddComponent<MeshRenderer>();
		enable.AddComponent<EnableRenderersSequence>().renderersToEnable = new[] { renderer };
		delay.AddComponent<DelaySequence>().delay = 0.5f;
		delay.SetActive(true);
		Time.timeScale = 0f;

		player.Play();
		for (int i = 0; i < 20; i++)
		{
			Host.Frame(0.02f);
		}
		Assert.True(player.isPlaying);
		Assert.False(renderer.enabled);
		Host.Frame(0.2f);
		Assert.False(player.isPlaying);
		Assert.True(renderer.enabled);
	}

	[Fact]
	public void EasyAnimateFiresTheReplacingStateOnce()
	{
		float now = 0f;
		int first = 0, second = 0;
		EasyAnimate.EasyAnimate animate = new EasyAnimate.EasyAnimate(() => now);
		animate.Set("boost", new EasyAnimate.State<float> { StartTime = 0f, duration = 1f, onCompleted = () => first++ });
		animate.Set("boost", new EasyAnimate.State<float> { StartTime = animate.Now(), duration = 2f, onCompleted = () => second++ });
		now = 1.5f;
		animate.Update();
		Assert.Equal(0, second);
		now = 2f;
		animate.Update();
		animate.Update();
		Assert.Equal(new[] { 0, 1 }, new[] { first, second });
	}
}
