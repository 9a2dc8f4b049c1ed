/*
 * Fires one named trigger on an Animator when the sequence runs and finishes a frame later; the
 * Animator's state machine decides what the trigger does. Length is never set here, so it stays
 * zero.
 */
using UnityEngine;

/// <summary>
/// Sets a trigger on the target Animator.
/// </summary>
[AddComponentMenu( "Sample Studio/Sequencer/Manipulators/Animator Trigger" )]
public class AnimatorTriggerSequence : HelloSequence
{
	public Animator targetAnimator;
	public string trigger;

	#region Sequence functions

	protected override void PreSequence()
	{}

	protected override System.Collections.IEnumerator SequenceRoutine()
	{
		targetAnimator.SetTrigger( trigger );

		yield return null;
	}

	protected override void PostSequence()
	{}

	#endregion
}
