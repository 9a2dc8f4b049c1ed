/*
 * Plays a particle system while it or its children have live particles, and keeps its GameObject
 * inactive outside playback. PreSequence activates the object. The routine plays it and polls
 * IsAlive at the end of each frame. PostSequence or CancelSequence then clears it and deactivates
 * it. Rewind, also used for both sampled states, stops and clears it.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Play a particle system.
/// </summary>
[AddComponentMenu( "Sample Studio/Sequencer/Play/Particles" )]
public class ParticleSequence : HelloSequence
{
	public ParticleSystem targetParticleSystem;
	
	#region Sequence functions
	
	protected override void Initialize()
	{
		// This is the configured duration, which can differ from how long IsAlive keeps the
		// routine waiting.
		length = targetParticleSystem.duration;
	}
	
	public override void Rewind()
	{
		targetParticleSystem.Stop( true );
		targetParticleSystem.Clear();
		targetParticleSystem.gameObject.SetActive( false );
	}

	protected override void PreSequence()
	{
		targetParticleSystem.gameObject.SetActive( true );
	}

	protected override IEnumerator SequenceRoutine()
	{
		targetParticleSystem.Play();

		while( targetParticleSystem.IsAlive( true ) )
		{
			yield return new WaitForEndOfFrame();
		}
	}

	protected override void PostSequence()
	{
		targetParticleSystem.Clear();
		targetParticleSystem.gameObject.SetActive( false );
	}

	protected override void CancelSequence()
	{
		targetParticleSystem.Stop();
		targetParticleSystem.Clear();
		targetParticleSystem.gameObject.SetActive( false );
	}

	protected override void SampleStart()
	{
		Rewind();
	}

	protected override void SampleEnd()
	{
		Rewind();
	}
	
	#endregion
}
