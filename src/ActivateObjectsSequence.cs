/*
 * Turns a set of GameObjects on when the sequence runs. When deactivateOnRewind is set, it also
 * turns them off in Awake and before each play. Initialize and PreSequence both call Rewind, so
 * with that flag each play starts from the off state. Activate skips null entries in the array.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Activates GameObjects.
/// </summary>
[AddComponentMenu( "Sample Studio/Sequencer/Manipulators/Objects/Activate Objects" )]
public class ActivateObjectsSequence : HelloSequence
{
	public GameObject[] objectsToActivate;
	/// <summary>
	/// When false, Rewind does nothing, so the objects stay visible before the routine runs.
	/// </summary>
	public bool deactivateOnRewind = true;

	#region Sequence functions

	protected override void Initialize()
	{
		length = 0f;
		Rewind();
	}

	public override void Rewind()
	{
		if( deactivateOnRewind )
		{
			foreach( var go in objectsToActivate )
			{
				Activate( go, false );
			}
		}
	}

	protected override void PreSequence()
	{
		Rewind();
	}

	protected override IEnumerator SequenceRoutine()
	{
		foreach( var go in objectsToActivate )
		{
			Activate( go, true );
		}

		yield return null;
	}

	protected override void PostSequence()
	{}

	private void Activate( GameObject go, bool activate )
	{
		if( go == null )
		{
			return;
		}

		go.SetActive( activate );
	}

	protected override void SampleStart()
	{
		// Nothing to do... no visual feedback!
	}

	protected override void SampleEnd()
	{
		// Nothing to do... no visual feedback!
	}

	#endregion
}
