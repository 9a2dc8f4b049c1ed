/*
 * The same stepping dialogue as the regular dialogue state, used for the closing conversation;
 * Next or Previous enters a new StateFinalDialogue at the neighboring index. Finishing the last
 * node or pressing Skip reboots the game through the session. Previous at the first node does
 * nothing, so Escape cannot leave this dialogue.
 */
using System.Collections.Generic;
using Hello.Dependency;
using UnityEngine;

public class StateFinalDialogue : UDBaseState 
{
	const string NO_IMAGE = "NO_IMAGE";

	IList<Dialogue.DialogueNode> nodes;
	private ViewDialogue dialogue;

	private int dialogueIndex;
	private int latestUpIndex;
	private int latestDownIndex;
	
	public StateFinalDialogue(IList<Dialogue.DialogueNode> pDialogue, int pIndex)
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
		// The side whose latest node is nearer the current index becomes active; for sides down,
		// up at index 1 that side is up.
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
		dialogue.buttonSkip.onClicked = EndDialogue;
	}
	
	void SetLatestDialogue(Dialogue.Side side)
	{	
		Dialogue.DialogueNode latest = null;
		int latestIndex = -1;
		// Inclusive bound, so the pIndex given to the constructor must be a valid index into
		// nodes.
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
			session.GotoState(new StateFinalDialogue(nodes, dialogueIndex + 1));
		}
		else
		{
			EndDialogue();
		}
	}
	
	void ShowPrevious()
	{
		if (dialogueIndex - 1 >= 0)
		{
			session.GotoState(new StateFinalDialogue(nodes, dialogueIndex - 1));
		}
	}
	
	void EndDialogue()
	{	
		session.RebootGame();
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
