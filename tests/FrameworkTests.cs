/*
 * Unit tests for framework pieces: GetElement path lookup on a small hand-built hierarchy,
 * ChainReaction step order, delays counted in unscaled time, and chain events that block until
 * released or loaded. Probe only exposes the protected GetElement overloads, and Dependency counts
 * its Load and Update calls.
 */
using System;
using System.Collections.Generic;
using Hello.ChainReaction;
using Hello.Dependency;
using Hello.Validation;
using UnityEngine;
using Xunit;

public class FrameworkTests
{
	class Probe : ValidatableMonoBehaviour
	{
		public T Get<T>(string pPath) where T : Component { return GetElement<T>(pPath); }
		public T Get<T>(string pFormat, params object[] pArgs) where T : Component { return GetElement<T>(pFormat, pArgs); }
	}

	class Dependency : IDependency
	{
		public int loads, updates;
		public bool isLoaded { get; set; }
		public void Load() { loads++; }
		public void Update() { updates++; }
	}

	static GameObject Child(GameObject pParent, string pName)
	{
		GameObject child = new GameObject(pName);
		child.transform.parent = pParent.transform;
		return child;
	}

	/// <summary>
	/// Builds Root/A/B with a BoxCollider and Root/Deep/X/Name with an AudioSource, and returns the
	/// probe on Root.
	/// </summary>
	static Probe Scene()
	{
		Host.Reset();
		GameObject root = new GameObject("Root");
		Child(Child(root, "A"), "B").AddComponent<BoxCollider>();
		Child(Child(Child(root, "Deep"), "X"), "Name").AddComponent<AudioSource>();
		return root.AddComponent<Probe>();
	}

	[Theory]
	[InlineData("/A/B", "Root/A/B")]
	[InlineData("*/Name", "Root/Deep/X/Name")]
	[InlineData("*/X/Name", "Root/Deep/X/Name")]
	public void GetElementFindsExistingObjectsWithoutReporting(string pPath, string pFound)
	{
		Probe probe = Scene();
		string log = TestGame.Log(() => Assert.Equal(pFound, probe.Get<Transform>(pPath).FullName()));
		Assert.Equal("", log);
	}

	[Fact]
	public void GetElementTakesComponentsBelowFormatsPathsAndAddsWhatIsMissing()
	{
		Probe probe = Scene();
		Assert.Equal("Root/Deep/X/Name", probe.Get<AudioSource>("*/").transform.FullName());
		Assert.Same(probe.Get<BoxCollider>("A/B"), probe.Get<BoxCollider>("{0}/{1}", "A", "B"));
		// A missing component on an existing object is added silently. A missing path, as below,
		// is created, reported once as a validation failure, and found again on the next lookup.
		Rigidbody added = probe.Get<Rigidbody>("A");
		Assert.Same(added, probe.transform.Find("A").GetComponent<Rigidbody>());

		AudioSource created = null;
		string log = TestGame.Log(() => created = probe.Get<AudioSource>("A/Missing/New"));
		Assert.Equal("Root/A/Missing/New", created.transform.FullName());
		Assert.Single(log.Split('\n'), p => p.Contains("Validation failed: no \"A/Missing/New\""));
		Assert.Same(created, probe.Get<AudioSource>("A/Missing/New"));
	}

	[Fact]
	public void ChainRunsInOrderAndStepsAddedWhileRunningRunAfter()
	{
		ChainReaction chain = new ChainReaction();
		List<string> log = new List<string>();
		// Action a queues a step while the chain runs. It runs after b, so one Update also drains
		// steps added during it, leaving the chain empty.
		chain.AddAction(() => { log.Add("a"); chain.AddAction(() => log.Add("added")); });
		chain.AddAction(() => log.Add("b"));
		chain.Update();
		Assert.Equal(new[] { "a", "b", "added" }, log);
		Assert.True(chain.isEmpty);
	}

	[Theory]
	[InlineData(0f, 1, 1)]
	[InlineData(0.5f, 25, 26)]
	public void DelaysRunOnUnscaledTimeWhilePaused(float pDelay, int pMinFrames, int pMaxFrames)
	{
		Host.Reset();
		// Time scale 0 freezes scaled time, so finishing at all shows the delay counts unscaled
		// time. Zero delay runs within one further frame; 0.5 s takes 25 or 26 frames of
		// GameHost.FRAME_TIME.
		Time.timeScale = 0f;
		ChainReactionRunner runner = new GameObject("Runner").AddComponent<ChainReactionRunner>();
		bool done = false;
		runner.chain.AddDelay(pDelay);
		runner.chain.AddAction(() => done = true);
		// This first frame starts the runner before counting. The loop stops at 100 frames, so a
		// stuck chain fails the range check instead of hanging.
		Host.Frame(GameHost.FRAME_TIME);
		int frames = 0;
		for (; !done && frames < 100; frames++)
		{
			Host.Frame(GameHost.FRAME_TIME);
		}
		Assert.InRange(frames, pMinFrames, pMaxFrames);
	}

	[Fact]
	public void WaitUntilActionIsInvokedHoldsTheChainUntilReleased()
	{
		ChainReaction chain = new ChainReaction();
		bool done = false;
		Action release = chain.WaitUntilActionIsInvoked();
		chain.AddAction(() => done = true);
		chain.Update();
		chain.Update();
		Assert.False(done);
		release();
		chain.Update();
		Assert.True(done);
	}

	[Fact]
	public void DependencyLoadChainEventHoldsTheChainUntilLoaded()
	{
		ChainReaction chain = new ChainReaction();
		Dependency dependency = new Dependency();
		bool done = false;
		chain.Add(new DependencyLoadChainEvent(dependency));
		chain.AddAction(() => done = true);
		// Load runs once, when the event first runs, and Update runs on each chain update while
		// isLoaded is false. Once loaded, neither is called again.
		chain.Update();
		chain.Update();
		Assert.False(done);
		Assert.Equal(1, dependency.loads);
		Assert.Equal(2, dependency.updates);
		dependency.isLoaded = true;
		chain.Update();
		Assert.True(done);
		Assert.Equal(1, dependency.loads);
		Assert.Equal(2, dependency.updates);
	}
}
