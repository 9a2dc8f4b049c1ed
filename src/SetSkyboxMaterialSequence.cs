/*
 * Replaces the scene-wide skybox material in RenderSettings when the sequence runs and when the
 * end state is sampled. The previous skybox is not stored, so Rewind and SampleStart leave the
 * current one in place.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Sets the scene background to a material.
/// </summary>
[AddComponentMenu( "Sample Studio/Sequencer/Manipulators/Set Skybox Material" )]
public class SetSkyboxMaterialSequence : HelloSequence
{
	public Material skyboxMaterial;

	#region Sequence functions
	
	protected override void Initialize()
	{
		// With zero length, the base timeline starts this sequence's children at the same time as
		// it does.
		length = 0f;
	}

	public override void Rewind()
	{}
	
	protected override void PreSequence()
	{}

	protected override IEnumerator SequenceRoutine()
	{
		RenderSettings.skybox = skyboxMaterial;
		yield return null;
	}

	protected override void PostSequence()
	{}
	
	protected override void CancelSequence()
	{}

	protected override void SampleStart()
	{}

	protected override void SampleEnd()
	{
		RenderSettings.skybox = skyboxMaterial;
	}

	#endregion
}
