using UnityEngine;

/// <summary>
/// Call random children sequences.
/// </summary>
[AddComponentMenu( "Sample Studio/Sequencer/Flow/Random" )]
public class RandomSequence : HelloSequence
{ 
	#region Sequence functions

	/// <summary>
	/// Turning off the base chaining means only the randomly picked child plays, not all of them.
	/// </summary>
	protected override void Initialize()
	{
		chainChildSequences = false;
	}

	public override void Rewind()
	{}

	protected override void PreSequence()
	{}

	protected override System.Collections.IEnumerator SequenceRoutine()
	{
		// The int Random.Range excludes its upper bound, so any index from 0 to Count - 1 can be
		// picked.
		yield return childSequences[ Random.Range( 0, childSequences.Count ) ].Play();
	}

	protected override void PostSequence()
	{}

	#endregion
}
