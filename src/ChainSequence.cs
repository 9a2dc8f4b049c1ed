using UnityEngine;

/// <summary>
/// Plays a list of children sequences in order, including their childrens if they have any.
/// </summary>
[AddComponentMenu( "Sample Studio/Sequencer/Flow/Chain" )]
public class ChainSequence : HelloSequence
{
	#region Sequence functions

	protected override void Initialize()
	{
		// Children are played one after another here, so the base class must not also start them
		// in parallel.
		chainChildSequences = false;

		length = 0f;

		// Count length of all children sequences
		foreach( var sequence in childSequences )
		{
			// Length is the sum of the children, e.g. children of 2s and 3s give 5s.
			length += sequence.RecursiveLength();
		}
	}

	public override void Rewind()
	{}

	protected override void PreSequence()
	{}

	protected override System.Collections.IEnumerator SequenceRoutine()
	{
		foreach( var sequence in childSequences )
		{
			if( cancelSequence )
			{
				break;
			}

			yield return sequence.Play();
		}
	}

	protected override void PostSequence()
	{}

	protected override void CancelSequence()
	{}

	public override void AddSequenceToTimeline( float time, ref System.Collections.Generic.List<Keyframe> timeline )
	{
		timeline.Add( new Keyframe( time, this ) );

		float childOffset = 0f;

		foreach( var sequence in childSequences )
		{
			// Each child starts once the previous child's full length has elapsed.
			sequence.AddSequenceToTimeline( time + childOffset, ref timeline );
			childOffset += sequence.RecursiveLength();
		}
	}

	#endregion
}
