/*
 * Shows one step of a two-sided dialogue; Next or Previous creates a new StateDialogue at the
 * neighboring index rather than changing this one. Begin finds each side's latest node at or
 * before the current index, shows it or hides that side, and highlights the side that spoke last.
 * Going forward past the last node leads to game setup; going back past the first leads to the
 * map.
 */
using System.Collections.Generic;
using Hello.Dependency;
using UnityEngine;

public class StateDialogue : UDBaseState 
{
	const string NO_IMAGE = "NO_IMAGE";

	IList<Dialogue.DialogueNode> nodes;
	private ViewDialogue dialogue;

	private int dialogueIndex;
	private int latestUpIndex;
	private int latestDownIndex;
	
	public StateDialogue(IList<Dialogue.DialogueNode> pDialogue, int pIndex)
	{
		nodes = pDialogue;
		dialogueIndex = pIndex;
	}
	
	public override void Begin()
	{
		dialogue = viewManager.GetView<ViewDialogue>();
		
		latestUpIndex = -1;
		latestDownIndex = -1;
		
		SetLatestDialogue(Dialogue.Side.up);
		SetLatestDialogue(Dialogue.Side.down);
		// Example: sides up, down, up at index 2 give up 2 and down 1, so up is active. The
		// indices are equal only when neither side has a node yet.
		if (latestUpIndex < latestDownIndex)
		{
			dialogue.SetActiveSide(Dialogue.Side.down);
		}
		else if (latestDownIndex < latestUpIndex)
		{
			dialogue.SetActiveSide(Dialogue.Side.up);
		}
		else
		{
			dialogue.SetNoActiveSide();
		}
		dialogue.buttonNext.onClicked = ShowNext;
		dialogue.buttonPrev.onClicked = ShowPrevious;

		dialogue.buttonSkip.onClicked = GotoGame;
	}
	
	void SetLatestDialogue(Dialogue.Side side)
	{	
		Dialogue.DialogueNode latest = null;
		int latestIndex = -1;
		// Inclusive loop, so dialogueIndex must be below nodes.Count.
		for (int i = 0; i <= dialogueIndex; ++i)
		{
			if (nodes[i].side == side)
			{
				latest = nodes[i];
				latestIndex = i;
			}
		}

		if (side == Dialogue.Side.up)
		{
			latestUpIndex = latestIndex;
		}
		else if (side == Dialogue.Side.down)
		{
			latestDownIndex = latestIndex;
		}
		
		if (latest == null)
		{
			dialogue.TransitionOutSide(side);
		}
		else
		{
			dialogue.SetDialogue(latest);
		}
	}
	
	void ShowNext()
	{
		if (dialogueIndex + 1 < nodes.Count)
		{
			session.GotoState(new StateDialogue(nodes, dialogueIndex + 1));
		}
		else
		{
			GotoGame();
		}
	}
	
	void ShowPrevious()
	{
		if (dialogueIndex - 1 >= 0)
		{
			session.GotoState(new StateDialogue(nodes, dialogueIndex - 1));
		}
		else
		{
			GotoMap();
		}
	}
	
	void GotoMap()
	{
		// Both speaker slots are cleared before leaving, so no node stays shown into the next
		// state.
		dialogue.up.SetDialogueNode(null);
		dialogue.down.SetDialogueNode(null);
		
		session.GotoState(new StateMapBrowse());
	}
	
	void GotoGame()
	{
		dialogue.up.SetDialogueNode(null);
		dialogue.down.SetDialogueNode(null);
		
		MusicHandler.instance.PlayNatureMusic();
		session.GotoState(new StateGameSetup());
		
	}
	
	public override void End()
	{
		
	}
	
	public override void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			ShowPrevious();
		}
	}
	
	public override IList<IDependency> GetDependencies()
	{
		return new IDependency[]{
			new GamePoolsDependency(),
			new GUIDependency(session)
		};
	}
}
