/*
 * Plays one named clip of an Animation component and stops it after the clip's length, or on
 * cancel. Initialize reads the clip length, and the coroutine only waits that many seconds, so
 * timing comes from length and not from the Animation's own state. SampleStart and SampleEnd pose
 * the target at the clip's first or last frame without leaving it playing.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Play an animation.
/// </summary>
[AddComponentMenu( "Sample Studio/Sequencer/Play/Animation" )]
public class AnimationSequence : HelloSequence
{
	public Animation targetAnimation;
	public string targetAnimationID;
	
	#region Sequence functions

	protected override void Initialize()
	{
		length = targetAnimation[ targetAnimationID ].length;
	}
	
	public override void Rewind()
	{}
	
	protected override void PreSequence()
	{
		targetAnimation.Play( targetAnimationID );
	}
	
	protected override IEnumerator SequenceRoutine()
	{
		yield return new WaitForSeconds( length );
	}

	protected override void PostSequence()
	{
		targetAnimation.Stop( targetAnimationID );
	}

	protected override void CancelSequence()
	{
		targetAnimation.Stop( targetAnimationID );
	}

	protected override void SampleStart()
	{
		targetAnimation.Play( targetAnimationID );
		targetAnimation[ targetAnimationID ].normalizedTime = 0f;
		// The state is enabled only long enough for Sample to apply the pose at normalizedTime 0,
		// then disabled so the clip does not advance.
		targetAnimation[ targetAnimationID ].enabled = true;
		targetAnimation.Sample();
		targetAnimation[ targetAnimationID ].enabled = false;
		targetAnimation.Stop( targetAnimationID );
	}

	protected override void SampleEnd()
	{
		targetAnimation.Play( targetAnimationID );
		// A normalizedTime of 1 is the final frame, so SampleEnd shows the pose the clip ends on.
		targetAnimation[ targetAnimationID ].normalizedTime = 1f;
		targetAnimation[ targetAnimationID ].enabled = true;
		targetAnimation.Sample();
		targetAnimation[ targetAnimationID ].enabled = false;
		targetAnimation.Stop( targetAnimationID );
	}
	
	#endregion
}
