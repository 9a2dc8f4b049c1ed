/*
 * Removes all live particles of one particle system, both when the sequence runs and when the end
 * state is sampled. No length is set, so in the base timeline this sequence's children start at
 * the same time as it does. SampleStart does nothing.
 */
using UnityEngine;

/// <summary>
/// Clear the attached particle system.
/// </summary>
[AddComponentMenu( "Sample Studio/Sequencer/Manipulators/Particle Systems/Clear Particle System" )]
public class ClearParticleSystemSequence : HelloSequence
{
	public ParticleSystem particleSystemTarget;

	#region Sequence functions

	protected override void Initialize()
	{}

	public override void Rewind()
	{}

	protected override void PreSequence()
	{}

	protected override System.Collections.IEnumerator SequenceRoutine()
	{
		particleSystemTarget.Clear();

		yield return null;
	}

	protected override void SampleEnd()
	{
		particleSystemTarget.Clear();
	}

	protected override void PostSequence()
	{}

	#endregion
}
