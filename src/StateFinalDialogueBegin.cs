/*
 * Starts the closing dialogue. It shows the map and dialogue views together, brings the dialogue
 * in with no characters and immediately hands over to StateFinalDialogue at index 0.
 */
using System.Collections.Generic;
using Hello.Dependency;
public class StateFinalDialogueBegin : UDBaseState
{
	IList<Dialogue.DialogueNode> nodes;

	public StateFinalDialogueBegin(IList<Dialogue.DialogueNode> pDialogue)
	{
		nodes = pDialogue;
	}
	
	public override void Begin()
	{

		viewManager.SetShowingViews(new View[]
			{         
				viewManager.GetView<ViewMap>(),
				viewManager.GetView<ViewDialogue>()
			});
		ViewDialogue dialogue = viewManager.GetView<ViewDialogue>();

		viewManager.TransitionIn(dialogue);
		dialogue.ClearCharacters();
		session.GotoState(new StateFinalDialogue(nodes, 0));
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
