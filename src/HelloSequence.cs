using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Base class for sequence implementation.
/// </summary>
[AddComponentMenu( "Sample Studio/Sequencer/Sequence" )]
public class HelloSequence : MonoBehaviour
{
	/// <summary>
	/// One entry of a flattened timeline: a sequence and its start time in seconds from the root.
	/// </summary>
	public struct Keyframe
	{
		public float time;
		public HelloSequence sequence;

		public Keyframe( float time, HelloSequence sequence )
		{
			this.time = time;
			this.sequence = sequence;
		}

		public override string ToString()
		{
			return string.Format( "[{0}] {1}", time, sequence.name );
		}
	}

	public bool isPlaying { get; protected set; }
	public float length { get; protected set; }
	protected bool chainChildSequences = true;
	protected List<HelloSequence> childSequences = new List<HelloSequence>();
	protected bool cancelSequence = false;

	List<Keyframe> timeline;

	#region Sequence functions

	/// <summary>
	/// Deactivating the GameObject stops its coroutines, so PlayRoutine may never clear isPlaying.
	/// It is reset here.
	/// </summary>
	void OnEnable()
	{
		isPlaying = false;
	}

	/// <summary>
	/// Collects only direct children, at most one sequence per child, and orders them by name
	/// rather than hierarchy order. String order puts "10" before "2". Initialize runs afterwards,
	/// so subclasses can read childSequences.
	/// </summary>
	protected void Awake()
	{
		childSequences.Clear();

		// Grab children sequences
		foreach( Transform child in transform )
		{
			var childSequence = child.GetComponent<HelloSequence>();

			if( childSequence != null ) 
			{
				childSequences.Add( childSequence );
			}
		}

		// Sort child sequences by name
		childSequences.Sort( ( a, b ) => { return a.name.CompareTo( b.name ); } );

		Initialize();
	} 

	/// <summary>
	/// Plays the sequence.
	/// </summary>
	public Coroutine Play( Action onComplete = null )
	{
		// Activate GameObject
		gameObject.SetActive( true );

		// StartCoroutine needs an active GameObject, hence the activation. PreSequence runs
		// synchronously before the routine starts.
		isPlaying = true;
		PreSequence();

		return StartCoroutine( PlayRoutine( onComplete ) );
	}

	System.Collections.IEnumerator PlayRoutine( Action onComplete )
	{
		cancelSequence = false;

		// A plain HelloSequence only groups children and runs no routine of its own.
		if( GetType() != typeof( HelloSequence ) )
		{
			// The string overload is required so Stop can end it with
			// StopCoroutine("SequenceRoutine").
			yield return StartCoroutine( "SequenceRoutine" );
		}

		PostSequence();

		// Chain children sequences
		if( chainChildSequences )
		{
			if( !cancelSequence )
			{
				// Children all start in the same frame and run in parallel. Each completion
				// callback decrements this counter.
				int activeChildSequences = 0;

				foreach( var sequence in childSequences )
				{
					activeChildSequences++;
					sequence.Play( () => { activeChildSequences--; } );

					if( cancelSequence )
					{
						break;
					}
				}

				// Wait until all children sequences stopped playing
				while( activeChildSequences > 0 && !cancelSequence )
				{
					yield return null;
				}
			}
		}

		isPlaying = false;

		if( onComplete != null && !cancelSequence )
		{
			onComplete();
		}
	}

	/// <summary>
	/// Stops the sequence.
	/// </summary>
	public void Stop()
	{
		// The flag makes PlayRoutine skip starting children and raising onComplete. Stop also
		// recurses into every child.
		cancelSequence = true;
		StopCoroutine( "SequenceRoutine" );
		CancelSequence();

		foreach( var sequence in childSequences )
		{
			sequence.Stop();
		}
	}

	/// <summary>
	/// Recursively sample start of sequence.
	/// </summary>
	public void SampleStartRecursively()
	{
		gameObject.SetActive( true );

		var timeline = BuildTimeline();
		// Reversed so the earliest sequences sample last and their start state wins.
		timeline.Reverse();

		foreach( var tick in timeline )
		{
			tick.sequence.SampleStart();
		}
	}

	/// <summary>
	/// Recursively sample end of sequence.
	/// </summary>
	public void SampleEndRecursively()
	{
		gameObject.SetActive( true );

		// Forward order: the latest sequences sample last, so their end state wins.
		var timeline = BuildTimeline();

		foreach( var tick in timeline )
		{
			tick.sequence.SampleEnd();
		}
	}

	/// <summary>
	/// Gets length of the sequence, including its children sequences.
	/// </summary>
	public float RecursiveLength()
	{
		// Activate GameObject
		if( gameObject.activeSelf == false )
		{
			// Activates an inactive sequence object as a side effect.
			gameObject.SetActive( true );
		}

		float length = this.length;

		foreach( var sequence in childSequences )
		{
			// Children run in parallel after this one, so the longest branch wins: length 2 with
			// children of 3 and 5 gives 7.
			length = Mathf.Max( length, this.length + sequence.RecursiveLength() );
		}

		return length;
	}

	/// <summary>
	/// Builds the timeline.
	/// </summary>
	public List<Keyframe> BuildTimeline()
	{
		var timeline = new List<Keyframe>();
		AddSequenceToTimeline( 0f, ref timeline );

		// List.Sort is unstable, so keyframes with equal times may come out in any order.
		timeline.Sort
		(
			delegate( Keyframe keyframeA, Keyframe keyframeB )
			{
				if( keyframeA.time > keyframeB.time )
				{
					return 1;
				}
				else if( keyframeA.time < keyframeB.time )
				{
					return -1;
				}

				return 0;
			}
		);

		return timeline;
	}

	/// <summary>
	/// Adds to the list of keyframes for playing this sequence on the timeline.
	/// </summary>
	public virtual void AddSequenceToTimeline( float time, ref List<Keyframe> timeline )
	{
		timeline.Add( new Keyframe( time, this ) );

		foreach( var sequence in childSequences )
		{
			// Every child starts once this sequence's own length has elapsed.
			sequence.AddSequenceToTimeline( time + length, ref timeline );
		}
	}

	#endregion

	#region Overridable sequence functions

	/// <summary>
	/// Initialize the sequence.
	/// </summary>
	protected virtual void Initialize() {}

	/// <summary>
	/// Raises sequence before routine event.
	/// </summary>
	protected virtual void PreSequence() {}

	/// <summary>
	/// Raises sequence routine event.
	/// </summary>
	protected virtual System.Collections.IEnumerator SequenceRoutine() { yield break; }

	/// <summary>
	/// Raises sequence after routine event.
	/// </summary>
	protected virtual void PostSequence() {}

	/// <summary>
	/// Raises cancel sequence event.
	/// </summary>
	protected virtual void CancelSequence() {}

	/// <summary>
	/// Sample state of the sequence at start of sequence.
	/// </summary>
	protected virtual void SampleStart() {}

	/// <summary>
	/// Sample state of the sequence at end of sequence.
	/// </summary>
	protected virtual void SampleEnd() {}

	/// <summary>
	/// Rewind the sequence and revert its effects.
	/// </summary>
	public virtual void Rewind() {}

	#endregion
}
