using UnityEngine;

/// <summary>
/// Call children sequence incrementally.
/// </summary>
[AddComponentMenu( "Sample Studio/Sequencer/Flow/Incremental" )]
public class IncrementalSequence : HelloSequence
{
	public string id;
	public float restartInterval = 1f;

	/// <summary>
	/// Static and keyed by id, so all instances sharing an id share one index and trigger time.
	/// </summary>
	static System.Collections.Generic.Dictionary<string, SequenceInfo> sequenceInfoDictionary = new System.Collections.Generic.Dictionary<string, SequenceInfo>();

	#region Sequence functions

	protected override void Initialize()
	{
		// Plays one child per trigger, so the base class must not start all children.
		chainChildSequences = false;

		// Add sequence info entry
		if( !sequenceInfoDictionary.ContainsKey( id ) )
		{
			sequenceInfoDictionary.Add( id, new SequenceInfo() );
		}
	}

	public override void Rewind()
	{}

	protected override void PreSequence()
	{
		// Restart index if the last time the sequence was triggered was a while ago
		var sequenceInfo = sequenceInfoDictionary[ id ];
		float triggerTime = Time.time;

		// A gap longer than restartInterval seconds starts again from the first child.
		if( triggerTime - sequenceInfo.triggerTime > restartInterval )
		{
			sequenceInfo.index = 0;
		}

		sequenceInfo.triggerTime = triggerTime;
	}

	protected override System.Collections.IEnumerator SequenceRoutine()
	{
		// Select sequence to play and increment index
		var sequenceInfo = sequenceInfoDictionary[ id ];
		var sequence = childSequences[ sequenceInfo.index ];
		// The index stops at the last child: with 3 children, triggers play 0, 1, 2, 2 and so on.
		// At least one child is required.
		sequenceInfo.index = Mathf.Clamp( sequenceInfo.index + 1, 0, childSequences.Count - 1 );

		yield return sequence.Play();
	}

	protected override void PostSequence()
	{}

	class SequenceInfo
	{
		public int index = 0;
		public float triggerTime = 0;
	}

	#endregion
}
