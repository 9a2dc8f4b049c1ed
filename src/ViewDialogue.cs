/*
 * Dialogue screen with two speaker slots, up and down, each a DialogueActor with its own talking
 * sequence. Callers route each dialogue node to the slot matching its side, switch which side's
 * talking animation plays, and clear or hide both slots. The skip, next and previous buttons are
 * only looked up here.
 */
using UnityEngine;
using Hello.Validation;
using KnodSequences;

public class ViewDialogue : View {

	#region Fields

	internal UDButton buttonSkip;
	internal UDButton buttonNext;
	internal UDButton buttonPrev;

	internal DialogueActor down;
	internal DialogueActor up;

	private KnodSequencePlayer sequenceTalkingUp;
	private KnodSequencePlayer sequenceTalkingDown;

	#endregion

	#region View implementation

	protected override void OnValidateView(ValidationResultHandler pResultHandler) {
		this.down = GetElement<DialogueActor>("*/DialogueDown");
		this.up = GetElement<DialogueActor>("*/DialogueUp");
		
		this.buttonSkip = GetElement<UDButton>("*/ButtonSkip");
		this.buttonNext = GetElement<UDButton>("*/ButtonNext");
		this.buttonPrev = GetElement<UDButton>("*/ButtonPrev");

		this.sequenceTalkingUp = GetElement<KnodSequencePlayer> ("*/DialogueUp/_Sequences/SequenceTalking");
		this.sequenceTalkingDown = GetElement<KnodSequencePlayer> ("*/DialogueDown/_Sequences/SequenceTalking");
	}

	#endregion

	#region Public Methods

	/// <summary>
	/// Wait for next dialogue.
	/// </summary>
	public void SetNoActiveSide() {
		// Set the lipsinc to no speaker (idle mouth'n'eye both)
		this.sequenceTalkingDown.Pause();
		this.sequenceTalkingUp.Pause();
	}

	/// <summary>
	/// Updates the facial animation of the talking side.
	/// </summary>
	public void SetActiveSide(Dialogue.Side side) {
		// Any side other than down is treated as up, so exactly one talking sequence plays and the
		// other is paused.
		if (side == Dialogue.Side.down) {
			this.sequenceTalkingDown.Play();
			this.sequenceTalkingUp.Pause();
		} else {
			this.sequenceTalkingUp.Play();
			this.sequenceTalkingDown.Pause();
		}
	}

	public void TransitionOutSide(Dialogue.Side side) {
		if (side == Dialogue.Side.down) {
			// Only the node is set to null here; Hide is not called, unlike ClearCharacters.
			down.SetDialogueNode(null);
		} else {
			up.SetDialogueNode(null);
		}
	}

	public void SetDialogue(Dialogue.DialogueNode pNode) {
		// The node's own side picks the actor, so callers don't pass the side separately.
		if (pNode.side == Dialogue.Side.down) {
			down.SetDialogueNode(pNode);
		} else {
			up.SetDialogueNode(pNode);
		}
	}

	#endregion

	protected override void OnViewEnabled () {}
	protected override void OnViewDisabled () {}


	/// <summary>
	/// Clears the characters.
	/// </summary>
	public void ClearCharacters() {
		up.SetDialogueNode(null);
		down.SetDialogueNode(null);

		up.Hide();
		down.Hide();
	}
}
