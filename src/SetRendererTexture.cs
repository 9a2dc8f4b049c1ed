/*
 * Swaps one texture property on a Renderer and can restore the texture it had in Awake. All reads
 * and writes go through targetTexture, which uses either the shared material or the renderer's own
 * material. Initialize, Rewind, the routine and both samples therefore act on the same slot.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Sets the main texture of a Renderer.
/// </summary>
[AddComponentMenu( "Sample Studio/Sequencer/Manipulators/Renderers/Set Texture" )]
public class SetRendererTexture : HelloSequence
{
	Texture initialTexture;

	public Renderer targetRenderer;
	public bool sharedMaterial;
	public Texture texture;
	/// <summary>
	/// This names the shader property that is read and written; the default is the main texture.
	/// </summary>
	public string propertyName = "_MainTex";

	#region Sequence functions

	protected override void Initialize()
	{
		initialTexture = targetTexture;
	}

	public override void Rewind()
	{
		targetTexture = initialTexture;
	}

	protected override void PreSequence()
	{}

	protected override IEnumerator SequenceRoutine()
	{
		targetTexture = texture;
		yield return null;
	}

	protected override void PostSequence()
	{}

	protected override void CancelSequence()
	{}

	protected override void SampleStart()
	{
		targetTexture = initialTexture;
	}

	protected override void SampleEnd()
	{
		targetTexture = texture;
	}

	Texture targetTexture
	{
		get
		{
			if( sharedMaterial )
			{
				return targetRenderer.sharedMaterial.GetTexture( propertyName );
			}

			return targetRenderer.material.GetTexture( propertyName );
		}
		set
		{
			if( sharedMaterial )
			{
				// The shared material is used by every renderer that references it, so all of them
				// show the change.
				targetRenderer.sharedMaterial.SetTexture( propertyName, value );
			}
			else
			{
				// Renderer.material gives this renderer its own material instance, so only this
				// renderer changes.
				targetRenderer.material.SetTexture( propertyName, value );
			}
		}
	}

	#endregion
}
