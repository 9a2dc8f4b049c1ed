/*
 * Stops an AudioSource when the sequence runs and finishes one frame later. It sets no length and
 * leaves the sampled states alone.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Trigger stopping an AudioSource.
/// </summary>
[AddComponentMenu( "Sample Studio/Sequencer/Players/Sound Stop" )]
public class StopSoundSequence : HelloSequence
{
	public AudioSource targetAudioSource;
	
	#region Sequence functions

	protected override void PreSequence()
	{}

	protected override IEnumerator SequenceRoutine()
	{
		targetAudioSource.Stop();

		yield return null;
	}

	protected override void PostSequence()
	{}

	#endregion
}
