/*
 * Passes each listed point of interest to Observer.main, calling Observe or Ignore as chosen by
 * action, in one pass when the sequence runs. It finishes a frame later.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Makes Observer look at specific Points Of Interest (POIs).
/// </summary>
[AddComponentMenu( "Sample Studio/Sequencer/Manipulators/Observer" )]
public class ObserverSequence : HelloSequence
{
	public enum Action
	{
		Observe,
		Ignore
	}

	public Action action;
	/// <summary>
	/// This starts as an empty array, so if nothing is assigned the loop makes no calls.
	/// </summary>
	public PointOfInterest[] targets = new PointOfInterest[ 0 ];

	#region Sequence functions

	protected override void PreSequence()
	{}

	protected override IEnumerator SequenceRoutine()
	{
		foreach( var poi in targets )
		{
			switch( action )
			{
				case Action.Observe:
				{
					Observer.main.Observe( poi );
					break;
				}
				case Action.Ignore:
				{
					Observer.main.Ignore( poi );
					break;
				}
			}
		}

		yield return null;
	}

	protected override void PostSequence()
	{}

	#endregion
}
