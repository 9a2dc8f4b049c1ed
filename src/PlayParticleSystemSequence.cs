/*
 * Starts one particle system and finishes a frame later without waiting for its particles to die,
 * so later sequences run while it keeps emitting. No length is set, and the sampled states leave
 * the system untouched.
 */
using UnityEngine;

/// <summary>
/// Play the attached particle system.
/// </summary>
[AddComponentMenu( "Sample Studio/Sequencer/Manipulators/Particle Systems/Play Particle System" )]
public class PlayParticleSystemSequence : HelloSequence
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
		particleSystemTarget.Play();

		yield return null;
	}

	protected override void PostSequence()
	{}

	#endregion
}
