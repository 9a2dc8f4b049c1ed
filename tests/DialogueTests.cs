using System.Collections.Generic;
using System.Linq;
using KnodSequences;
using UnityEngine;
using Xunit;

public class DialogueTests
{
	/// <summary>
	/// Opens the map and, as a caller would, enters the named dialogue's nodes in the begin state it makes.
	/// </summary>
	private static GameHost StartDialogue(string pDialogue, bool pFinal = false)
	{
		GameHost host = TestGame.Start();
		host.WaitFor("StateMenu");
		host.Play("tap ButtonStart", "wait 1", "tap ButtonForward");
		host.WaitFor("StateMapBrowse");
		TestGame.session.gameSession = new GameSession { mission = AttributeDatabase.instance.GetAttribute<Mission>("Mission_00") };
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
		return string.Join(" | ", new[] { "DialogueUp", "DialogueDown" }.Select(p => Side(p).gameObject.activeSelf ? Part<tk2dTextMesh>(p, "Text").text : "-"))
			+ " | " + string.Concat(new[] { "DialogueUp", "DialogueDown" }.Where(p => Part<KnodSequencePlayer>(p, "SequenceTalking").isPlaying));
	}

	[Fact]
	public void TheLevelDialogueShowsEachSideInTurnAndStartsTheLevel()
	{
		GameHost host = StartDialogue("Dialogue_Level_00");
		Assert.True(TestGame.session.viewManager.GetView<ViewDialogue>().gameObject.activeSelf);
		Assert.Equal("StateDialogue", TestGame.state);
		Assert.Equal("Poachers are on the savanna tonight. You have to run! | - | DialogueUp", Shown());
		tk2dSprite face = Part<tk2dSprite>("DialogueUp", "Character");
		Assert.Equal("DialogueFaces", face.Collection.name);
		Assert.Equal("face_ranger", face.Collection.spriteNames[face.spriteId]);

		host.Play("tap ButtonNext", "wait 0.5");
		Assert.Equal("Poachers are on the savanna tonight. You have to run! | I am tired and hungry. How far is it? | DialogueDown", Shown());
		Assert.Equal("face_rhino", face.Collection.spriteNames[Part<tk2dSprite>("DialogueDown", "Character").spriteId]);

		host.Play("tap ButtonNext", "tap ButtonNext", "tap ButtonNext", "wait 1");
		Assert.Equal("...the poachers' truck is heading south... | Then I will run until I reach the sanctuary. | DialogueUp", Shown());
		Assert.False(face.gameObject.activeSelf);

		host.Run("tap ButtonNext");
		host.WaitFor("StateGameSetup");
		host.Run("wait 1");
		Assert.True(MusicHandler.instance.transform.Find("NatureMusic").GetComponent<AudioSource>().isPlaying);
		Assert.False(MusicHandler.instance.transform.Find("MenuMusic").GetComponent<AudioSource>().isPlaying);
	}

	[Theory]
	[InlineData(0, "tap ButtonPrev", "StateMapBrowse", null)]
	[InlineData(0, "key Escape", "StateMapBrowse", null)]
	[InlineData(2, "tap ButtonPrev", "StateDialogue", "Poachers are on the savanna tonight. You have to run! | I am tired and hungry. How far is it? | DialogueDown")]
	[InlineData(2, "key Escape", "StateDialogue", "Poachers are on the savanna tonight. You have to run! | I am tired and hungry. How far is it? | DialogueDown")]
	[InlineData(1, "tap ButtonSkip", "StateGameSetup", null)]
	public void BackStepsToTheNodeBeforeOrTheMapAndSkipStartsTheLevel(int pNode, string pCommand, string pState, string pShown)
	{
		GameHost host = StartDialogue("Dialogue_Level_00");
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
		host.Play("tap ButtonPrev", "wait 0.5");
		Assert.Equal("You made it! The sanctuary is safe ground. | - | DialogueUp", Shown());
		UDAppSession before = TestGame.session;

		host.Play(Enumerable.Repeat(pCommand, pTimes).ToArray());
		host.Run("wait 0.5");
		Assert.NotSame(before, TestGame.session);
		Assert.Single(Object.FindObjectsOfType<UDRunner>());
		host.WaitFor("StateMenu");
	}
}
