/*
 * Starts one clip looping by enabling its state at full speed and weight, then returns after one
 * frame while the clip keeps running. Initialize records the clip length and sets the clip's wrap
 * mode to loop. Nothing in this class disables the state again.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Play an animation.
/// </summary>
[AddComponentMenu( "Sample Studio/Sequencer/Play/AnimationLooped" )]
public class LoopedAnimationSequence : HelloSequence
{
	public Animation targetAnimation;
	public string targetAnimationID;
	
	#region Sequence functions
	
	protected override void Initialize()
	{
		length = targetAnimation[ targetAnimationID ].length;
		targetAnimation[ targetAnimationID ].clip.wrapMode = WrapMode.Loop;
	}
	
	public override void Rewind()
	{}
	
	protected override void PreSequence()
	{
		PlayAnimation();
	}

	void PlayAnimation()
	{
		// Enabling the state directly, unlike Animation.Play, does not stop other states playing
		// in the same layer.
		var anim = targetAnimation[ targetAnimationID ];
		anim.enabled = true;
		anim.speed = 1f;
		anim.weight = 1f;
	}

	protected override IEnumerator SequenceRoutine()
	{
		yield return null;
	}

	protected override void SampleStart()
	{}

	protected override void SampleEnd()
	{
		// The sampled end state of this sequence is a running loop, so SampleEnd starts it.
		PlayAnimation();
	}
	
	#endregion
}
