/*
 * Hides a set of Renderers at the end of the sequence and leaves their GameObjects active. Rewind,
 * called from Initialize and PreSequence, re-enables them. The routine then waits one frame, and
 * PostSequence disables them. SampleStart and SampleEnd set these same two states directly. Null
 * entries are skipped in every loop.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Disables specific Renderers.
/// </summary>
[AddComponentMenu( "Sample Studio/Sequencer/Manipulators/Renderers/Disable Renderers" )]
public class DisableRenderersSequence : HelloSequence
{
	public Renderer[] renderersToDisable;

	#region Sequence functions

	protected override void Initialize()
	{
		length = 0f;
		Rewind();
	}

	public override void Rewind()
	{
		foreach( var renderer in renderersToDisable )
		{
			if( renderer != null )
			{
				renderer.enabled = true;
			}
		}
	}

	protected override void PreSequence()
	{
		Rewind();
	}

	protected override IEnumerator SequenceRoutine()
	{
		// This one-frame wait is the only delay before PostSequence hides the renderers.
		yield return null;
	}

	protected override void PostSequence()
	{
		foreach( var renderer in renderersToDisable )
		{
			if( renderer != null )
			{
				renderer.enabled = false;
			}
		}
	}

	protected override void SampleStart()
	{
		foreach( var renderer in renderersToDisable )
		{
			if( renderer != null )
			{
				renderer.enabled = true;
			}
		}
	}

	protected override void SampleEnd()
	{
		foreach( var renderer in renderersToDisable )
		{
			if( renderer != null )
			{
				renderer.enabled = false;
			}
		}
	}

	#endregion
}
