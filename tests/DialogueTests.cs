/*
 * Drives the level and final dialogues: each test opens the Level_00 preview, builds the game
 * session and enters a dialogue's begin state directly. Console output is redirected per test and
 * checked for "Exception" in Dispose, so a printed exception fails the test. Shown renders both
 * sides as one string, which the tests compare after taps and keys.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using KnodSequences;
using UnityEngine;
using Xunit;

public class DialogueTests : IDisposable
{
	/// <summary>
	/// Console.Out is kept so Dispose can restore it; xUnit makes a new instance for each test, so
	/// the redirect covers one test.
	/// </summary>
	private readonly TextWriter output = Console.Out;
	private readonly StringWriter log = new StringWriter();

	public DialogueTests()
	{
		Console.SetOut(log);
	}

	public void Dispose()
	{
		Console.SetOut(output);
		Assert.DoesNotContain("Exception", log.ToString());
	}

	/// <summary>
	/// Opens the level preview, sets the game session up as it does and, as a caller would, enters the named dialogue's nodes in the begin state it makes.
	/// </summary>
	private static GameHost StartDialogue(string pDialogue, bool pFinal = false)
	{
		GameHost host = TestGame.Start();
		host.WaitFor("StateMenu");
		host.Play("tap ButtonStart", "wait 1", "tap ButtonForward");
		host.WaitFor("StateMapBrowse");
		host.Run("tap Level_00");
		// SetupGameSession is non-public, so it is invoked by reflection on the current state,
		// which must be the StateLevelPreview entered by tapping Level_00; on any other state type
		// Invoke throws.
		typeof(StateLevelPreview).GetMethod("SetupGameSession", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(TestGame.session.currentState, null);
		List<Dialogue.DialogueNode> nodes = AttributeDatabase.instance.GetAttribute<Dialogue>(pDialogue).GetDialoge(Globalizer.selectedLanguage);
		TestGame.session.GotoState(pFinal ? (UDBaseState) new StateFinalDialogueBegin(nodes) : new StateDialogueBegin(nodes));
		host.Run("wait 0.5");
		return host;
	}

	private static DialogueActor Side(string pName)
	{
		return TestGame.session.viewManager.GetView<ViewDialogue>().GetComponentsInChildren<DialogueActor>(true).First(p => p.name == pName);
	}

	private static T Part<T>(string pSide, string pName) where T : Component
	{
		return Side(pSide).GetComponentsInChildren<T>(true).First(p => p.name == pName);
	}

	/// <summary>
	/// What each side shows ("-" when hidden) and which side talks.
	/// </summary>
	private static string Shown()
	{
		// Example: with only the upper side active and talking this gives "text | - | DialogueUp";
		// when both talk the last part reads "DialogueUpDialogueDown".
		return string.Join(" | ", new[] { "DialogueUp", "DialogueDown" }.Select(p => Side(p).gameObject.activeSelf ? Part<tk2dTextMesh>(p, "Text").text : "-"))
			+ " | " + string.Concat(new[] { "DialogueUp", "DialogueDown" }.Where(p => Part<KnodSequencePlayer>(p, "SequenceTalking").isPlaying));
	}

	[Fact]
	public void TheLevelDialogueShowsEachSideInTurnAndStartsTheLevel()
	{
		GameHost host = StartDialogue("Dialogue_Last");
		Assert.True(TestGame.session.viewManager.GetView<ViewDialogue>().gameObject.activeSelf);
		Assert.Equal("StateDialogue", TestGame.state);
		Assert.Equal("You made it! The sanctuary is safe ground. | - | DialogueUp", Shown());
		tk2dSprite face = Part<tk2dSprite>("DialogueUp", "Character");
		Assert.Equal("DialogueFaces", face.Collection.name);
		Assert.Equal("face_ranger", face.Collection.spriteNames[face.spriteId]);

		host.Play("tap ButtonNext", "wait 0.5");
		Assert.Equal("You made it! The sanctuary is safe ground. | We ran all the way, and nobody caught us. | DialogueDown", Shown());
		Assert.Equal("face_elephant", face.Collection.spriteNames[Part<tk2dSprite>("DialogueDown", "Character").spriteId]);

		// Three more taps reach the fifth node, the narrator's, which has noFace, so the lower
		// text changes while the lower character sprite is hidden.
		host.Play("tap ButtonNext", "tap ButtonNext", "tap ButtonNext", "wait 1");
		Assert.Equal("Rangers will guard you here, day and night. | Every donation helps protect rhinos and elephants in the wild. | DialogueDown", Shown());
		Assert.False(Part<tk2dSprite>("DialogueDown", "Character").gameObject.activeSelf);

		// Next on the last node ends the dialogue and moves on to game setup.
		host.Run("tap ButtonNext");
		host.WaitFor("StateGameSetup");
		host.Run("wait 1");
		Assert.True(MusicHandler.instance.transform.Find("NatureMusic").GetComponent<AudioSource>().isPlaying);
		Assert.False(MusicHandler.instance.transform.Find("MenuMusic").GetComponent<AudioSource>().isPlaying);
	}

	[Theory]
	[InlineData(0, "tap ButtonPrev", "StateMapBrowse", null)]
	[InlineData(2, "key Escape", "StateDialogue", "You made it! The sanctuary is safe ground. | We ran all the way, and nobody caught us. | DialogueDown")]
	[InlineData(1, "tap ButtonSkip", "StateGameSetup", null)]
	public void BackStepsToTheNodeBeforeOrTheMapAndSkipStartsTheLevel(int pNode, string pCommand, string pState, string pShown)
	{
		GameHost host = StartDialogue("Dialogue_Last");
		// The loop advances pNode nodes before the command. Escape on node 2 steps back to node 1,
		// giving the two-sided text checked. Prev on node 0 leaves for the map.
		for (int i = 0; i < pNode; i++)
		{
			host.Run("tap ButtonNext");
		}
		host.Run(pCommand);
		host.WaitFor(pState);
		if (pShown != null)
		{
			host.Run("wait 0.5");
			Assert.Equal(pShown, Shown());
		}
	}

	[Theory]
	[InlineData("tap ButtonNext", 5)]
	[InlineData("tap ButtonSkip", 1)]
	public void TheFinalDialogueShowsOverTheMapAndItsEndRebootsTheGame(string pCommand, int pTimes)
	{
		GameHost host = StartDialogue("Dialogue_Last", true);
		Assert.Equal("StateFinalDialogue", TestGame.state);
		Assert.True(TestGame.session.viewManager.GetView<ViewMap>().gameObject.activeSelf);
		Assert.Equal("You made it! The sanctuary is safe ground. | - | DialogueUp", Shown());
		// In the final dialogue, Prev on the first node stays on it instead of leaving for the
		// map.
		host.Play("tap ButtonPrev", "wait 0.5");
		Assert.Equal("You made it! The sanctuary is safe ground. | - | DialogueUp", Shown());
		UDAppSession before = TestGame.session;

		// Five Next taps pass all five nodes, and one Skip ends at once. Either way the end must
		// replace the session and leave exactly one runner.
		host.Play(Enumerable.Repeat(pCommand, pTimes).ToArray());
		host.Run("wait 0.5");
		Assert.NotSame(before, TestGame.session);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<UDRunner>());
		host.WaitFor("StateMenu");
	}
}
