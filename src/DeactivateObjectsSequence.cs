/*
 * Turns a set of GameObjects off when the sequence runs. When activateOnRewind is set, it turns
 * them back on in Awake and before each play. Initialize and PreSequence both call Rewind, so with
 * that flag the objects are visible until the routine runs. Activate skips null entries.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Deactivates GameObjects.
/// </summary>
[AddComponentMenu( "Sample Studio/Sequencer/Manipulators/Objects/Deactivate Objects" )]
public class DeactivateObjectsSequence : HelloSequence
{
	public GameObject[] objectsToDeactivate;
	/// <summary>
	/// When false, Rewind does nothing, so the objects keep whatever state they had before playing.
	/// </summary>
	public bool activateOnRewind = true;

	#region Sequence functions

	protected override void Initialize()
	{
		length = 0f;
		Rewind();
	}

	public override void Rewind()
	{
		if( activateOnRewind )
		{
			foreach( var go in objectsToDeactivate )
			{
				Activate( go, true );
			}
		}
	}

	protected override void PreSequence()
	{
		Rewind();
	}

	protected override IEnumerator SequenceRoutine()
	{
		foreach( var go in objectsToDeactivate )
		{
			Activate( go, false );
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
