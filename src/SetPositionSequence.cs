/*
 * Moves the target to a fixed position before the routine runs, in local space when local is set
 * and in world space otherwise. The routine itself only waits one frame.
 */
using UnityEngine;
using System.Collections;

/**
* Set position to a specific Transform.
*/
[AddComponentMenu( "Sample Studio/Sequencer/Manipulators/Set Position" )]
public class SetPositionSequence : HelloSequence
{
	public Transform target;
	public bool local;
	public Vector3 position = Vector3.zero;

	#region Sequence functions

	protected override void PreSequence()
	{
		if( local )
		{
			target.localPosition = position;
		}
		else
		{
			target.position = position;
		}
	}

	protected override IEnumerator SequenceRoutine()
	{
		yield return null;
	}

	protected override void PostSequence()
	{}

	#endregion
}
