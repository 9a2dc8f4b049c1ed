/*
 * Plays an AudioSource's clip once with a random volume, pitch and pan, and waits until the source
 * stops. Initialize takes length from the clip and logs warnings for a missing source or clip, for
 * play-on-awake and for looping. PreSequence picks new random values before each play, and
 * CancelSequence stops the audio.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Play a sound.
/// </summary>
[AddComponentMenu( "Sample Studio/Sequencer/Play/Sound" )]
public class SoundSequence : HelloSequence
{
	public AudioSource targetAudioSource;
	/// <summary>
	/// The default range of 1 to 1 keeps volume at 1; a range of 0.5 to 1 picks a new volume in
	/// that span on each play.
	/// </summary>
	public Range randomVolumeRange = new Range( 1f, 1f );
	public Range randomPitchRange = new Range( 1f, 1f );
	/// <summary>
	/// A range of 0 to 0 keeps the sound centred.
	/// </summary>
	public Range randomPanRange = new Range( 0f, 0f );

	[System.Serializable]
	public class Range
	{
		public float min, max;

		public Range( float min, float max )
		{
			this.min = min;
			this.max = max;
		}
	}

	#region Sequence functions
	
	protected override void Initialize()
	{
		// Is targetAudioSource and its clip referenced?
		if( targetAudioSource == null || targetAudioSource.clip == null )
		{
			Debug.LogWarning( string.Format( "AudioSource or clip missing on SoundSequence {0}.", name ) );
			// Returning here leaves length at zero, so the base timeline starts this sequence's
			// children at its own start.
			return;
		}

		length = targetAudioSource.clip.length;

		// Is it playing on awake?
		if( targetAudioSource.playOnAwake )
		{
			Debug.LogWarning( string.Format( "AudioSource {0} on SoundSequence {1} is playing on awake.", targetAudioSource.name, name ) );
		}

		// Is it looping?
		if( targetAudioSource.loop )
		{
			Debug.LogWarning( string.Format( "AudioSource {0} on SoundSequence {1} is looping.", targetAudioSource.name, name ) );
		}
	}
	
	public override void Rewind()
	{}

	protected override void PreSequence()
	{
		targetAudioSource.volume = Random.Range( randomVolumeRange.min, randomVolumeRange.max );
		targetAudioSource.pitch = Random.Range( randomPitchRange.min, randomPitchRange.max );
		targetAudioSource.pan = Random.Range( randomPanRange.min, randomPanRange.max );
	}

	protected override IEnumerator SequenceRoutine()
	{
		targetAudioSource.Play();

		// A looping source keeps isPlaying true, so this loop keeps waiting until Stop cancels the
		// routine.
		while( targetAudioSource.isPlaying )
		{
			yield return new WaitForEndOfFrame();
		}
	}

	protected override void PostSequence()
	{}

	protected override void CancelSequence()
	{
		targetAudioSource.Stop();
	}
	
	#endregion
}
