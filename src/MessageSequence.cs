/*
 * Uses SendMessage to call the method named by message on the scripts of the target GameObject
 * when the sequence runs, then finishes a frame later.
 */
using UnityEngine;

/// <summary>
/// Sends a message to target object.
/// </summary>
[AddComponentMenu( "Sample Studio/Sequencer/Manipulators/Message" )]
public class MessageSequence : HelloSequence
{
	public GameObject target;
	public string message;

	#region Sequence functions

	protected override void PreSequence()
	{}

	protected override System.Collections.IEnumerator SequenceRoutine()
	{
		target.SendMessage( message );

		yield return null;
	}

	protected override void PostSequence()
	{}

	#endregion
}
