/*
 * Shows a set of Renderers at the end of the sequence, starting from hidden. Rewind, called from
 * Initialize and PreSequence, disables them. The routine then waits one frame, and PostSequence
 * enables them. SampleStart and SampleEnd set these same two states directly. Null entries are
 * skipped.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Enables specific Renderers.
/// </summary>
[AddComponentMenu( "Sample Studio/Sequencer/Manipulators/Renderers/Enable Renderers" )]
public class EnableRenderersSequence : HelloSequence
{
	public Renderer[] renderersToEnable;

	#region Sequence functions

	protected override void Initialize()
	{
		length = 0f;
		// Rewind here hides the renderers as soon as the component wakes, before any play.
		Rewind();
	}

	public override void Rewind()
	{
		foreach( var renderer in renderersToEnable )
		{
			if( renderer != null )
			{
				renderer.enabled = false;
			}
		}
	}

	protected override void PreSequence()
	{
		Rewind();
	}

	protected override IEnumerator SequenceRoutine()
	{
		yield return null;
	}

	protected override void PostSequence()
	{
		foreach( var renderer in renderersToEnable )
		{
			if( renderer != null )
			{
				renderer.enabled = true;
			}
		}
	}

	protected override void SampleStart()
	{
		foreach( var renderer in renderersToEnable )
		{
			if( renderer != null )
			{
				renderer.enabled = false;
			}
		}
	}

	protected override void SampleEnd()
	{
		foreach( var renderer in renderersToEnable )
		{
			if( renderer != null )
			{
				renderer.enabled = true;
			}
		}
	}

	#endregion
}
