using UnityEngine;

/// <summary>
/// Delays the execution of the next sequences in the chain.
/// </summary>
[AddComponentMenu( "Sample Studio/Sequencer/Flow/Delay" )]
public class DelaySequence : HelloSequence
{
	public float delay;

	#region Sequence functions

	/// <summary>
	/// Length equals the delay, so chained children start delay seconds later.
	/// </summary>
	protected override void Initialize()
	{
		length = delay;
	}

	protected override System.Collections.IEnumerator SequenceRoutine()
	{
		// A zero delay finishes at once, without waiting a frame.
		if( delay == 0f )
		{
			yield break;
		}

		yield return new WaitForSeconds( delay );
	}

	#endregion
}
