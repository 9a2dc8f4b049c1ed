/*
 * Starts an AudioSource and finishes a frame later without waiting for the sound to end, so
 * following sequences overlap with it. Length is left at zero.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Trigger playing an AudioSource.
/// </summary>
[AddComponentMenu( "Sample Studio/Sequencer/Players/Sound Start" )]
public class StartSoundSequence : HelloSequence
{
	public AudioSource targetAudioSource;
	
	#region Sequence functions

	protected override void PreSequence()
	{}

	protected override IEnumerator SequenceRoutine()
	{
		targetAudioSource.Play();

		yield return null;
	}

	protected override void PostSequence()
	{}

	#endregion
}
