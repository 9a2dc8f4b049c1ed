using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the HelloSequence children under it (shared by the Calmefen and Knod sequence players).
/// The sequences time themselves with scaled waits, which stand still while Time.timeScale is 0;
/// the player keeps its own unscaled clock and, while the game is paused, ends its sequences
/// when their timeline length has passed: it stops them and samples their end state.
/// </summary>
public abstract class HelloSequencePlayer : MonoBehaviour
{
	public bool loop;

	public bool isPlaying { get; private set; }

	List<HelloSequence> _sequences = new List<HelloSequence>();
	float _startTime;
	float _length;
	int _running;
	int _playID;

	#region Playback

	/// <summary>
	/// Plays the sequences from the start, unless they are playing already.
	/// </summary>
	public void Play()
	{
		if( isPlaying )
		{
			return;
		}

		isPlaying = true;
		_startTime = Time.realtimeSinceStartup;
		_sequences = ChildSequences();
		_running = _sequences.Count;
		_length = 0f;

		int playID = ++_playID;

		foreach( var sequence in _sequences )
		{
			sequence.Play( () => { if( playID == _playID ) _running--; } );

			foreach( var keyframe in sequence.BuildTimeline() )
			{
				_length = Mathf.Max( _length, keyframe.time + keyframe.sequence.length );
			}
		}
	}

	/// <summary>
	/// Stops the sequences where they are.
	/// </summary>
	public void Pause()
	{
		if( !isPlaying )
		{
			return;
		}

		StopSequences();
		isPlaying = false;
	}

	public void SetPlaying( bool pPlaying )
	{
		if( pPlaying )
		{
			Play();
		}
		else
		{
			Pause();
		}
	}

	/// <summary>
	/// Stops looping: the current pass plays to its end.
	/// </summary>
	public void Finish()
	{
		loop = false;
	}

	/// <summary>
	/// Sets the sequences to their state at the start.
	/// </summary>
	public void SampleStart()
	{
		foreach( var sequence in ChildSequences() )
		{
			sequence.SampleStartRecursively();
		}
	}

	#endregion

	#region Unity messages

	protected void LateUpdate()
	{
		if( !isPlaying )
		{
			return;
		}

		if( _running > 0 )
		{
			if( Time.timeScale > 0f || Time.realtimeSinceStartup - _startTime < _length )
			{
				return;
			}

			StopSequences();

			foreach( var sequence in _sequences )
			{
				sequence.SampleEndRecursively();
			}
		}

		isPlaying = false;

		if( loop )
		{
			Play();
		}
	}

	protected void OnDisable()
	{
		isPlaying = false;
	}

	#endregion

	void StopSequences()
	{
		_playID++;

		foreach( var sequence in _sequences )
		{
			sequence.Stop();
		}
	}

	List<HelloSequence> ChildSequences()
	{
		var sequences = new List<HelloSequence>();

		foreach( Transform child in transform )
		{
			var sequence = child.GetComponent<HelloSequence>();

			if( sequence != null )
			{
				sequences.Add( sequence );
			}
		}

		sequences.Sort( ( a, b ) => a.name.CompareTo( b.name ) );
		return sequences;
	}
}
