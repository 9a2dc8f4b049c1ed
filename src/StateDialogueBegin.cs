/*
 * Entry state for a dialogue: it brings the dialogue view in, clears its characters, then switches
 * at once to StateDialogue at index 0, so it does nothing per frame.
 */
using System.Collections.Generic;
using Hello.Dependency;
using UnityEngine;
public class StateDialogueBegin : UDBaseState
{
	IList<Dialogue.DialogueNode> nodes;

	public StateDialogueBegin(IList<Dialogue.DialogueNode> pDialogue)
	{
		nodes = pDialogue;
	}
	
	public override void Begin()
	{
		ViewDialogue dialogue = viewManager.GetView<ViewDialogue>();
		viewManager.TransitionIn(dialogue);
		dialogue.ClearCharacters();
		session.GotoState(new StateDialogue(nodes, 0));
	}
	
	public override void End()
	{
		
	}
	
	public override void Update()
	{

	}
	
	public override IList<IDependency> GetDependencies()
	{
		return new IDependency[]{
			new GamePoolsDependency(),
			new GUIDependency(session)
		};
	}
}
