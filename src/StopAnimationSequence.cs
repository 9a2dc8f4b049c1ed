/*
 * Disables one state of an Animation component before the routine runs and when the end state is
 * sampled. If rewind is set, it first poses the state at its first frame.
 */
using UnityEngine;

/// <summary>
/// Stop an animation.
/// </summary>
public class StopAnimationSequence : HelloSequence
{
	public Animation targetAnimation;
	public string targetAnimationID;
	public bool rewind;

	#region Sequence functions

	protected override void PreSequence()
	{
		StopAnimation();
	}

	protected override void SampleEnd()
	{
		StopAnimation();
	}

	void StopAnimation()
	{
		var anim = targetAnimation[ targetAnimationID ];

		if( rewind )
		{
			anim.normalizedTime = 0f;
			// Sample applies normalizedTime 0 at once, before the state is disabled below.
			targetAnimation.Sample();
		}

		anim.enabled = false;
	}

	#endregion
}
