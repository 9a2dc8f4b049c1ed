using UnityEngine;

/// <summary>
/// Delays the execution of the next sequences in the chain.
/// </summary>
[AddComponentMenu( "Sample Studio/Sequencer/Flow/Wait For Click" )]
public class WaitForClickSequence : HelloSequence
{
	bool isWaitingForClick = false;

	#region Sequence functions

	protected override System.Collections.IEnumerator SequenceRoutine()
	{
		isWaitingForClick = true;

		while( isWaitingForClick )
		{
			// Yields before checking, so input from the frame that started the wait is ignored.
			yield return null;

			// Any touch on screen counts, even one held since before the wait.
			if( Input.GetMouseButtonDown( 0 ) || Input.GetMouseButtonDown( 1 ) || Input.touches.Length > 0 )
			{
				isWaitingForClick = false;
			}
		}
	}

	#endregion
}
