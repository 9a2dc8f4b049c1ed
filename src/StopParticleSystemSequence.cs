/*
 * Stops one particle system when the sequence runs. The routine calls SampleEnd, so playing the
 * stop and sampling the end state do the same thing.
 */
using UnityEngine;

/// <summary>
/// Stop the attached particle system.
/// </summary>
[AddComponentMenu( "Sample Studio/Sequencer/Manipulators/Particle Systems/Stop Particle System" )]
public class StopParticleSystemSequence : HelloSequence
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
		SampleEnd();
		yield return null;
	}

	protected override void SampleEnd()
	{
		// Stop halts emission, but particles already emitted live out their lifetime;
		// ClearParticleSystemSequence removes them.
		particleSystemTarget.Stop();
	}

	protected override void PostSequence()
	{}

	#endregion
}
