/*
 * Records each item's world position in Awake. When the sequence runs, it moves each item back to
 * that position plus its offset.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Item
{
	public Transform target;
	public Vector3 offset = Vector3.zero;
	/// <summary>
	/// Initialize fills this and overwrites any inspector value, so it is hidden there.
	/// </summary>
	[HideInInspector] public Vector3 origin = Vector3.zero;
}

/**
* Reset original position with optional offset.
*/
[AddComponentMenu( "Sample Studio/Sequencer/Manipulators/Reset Position" )]
public class ResetOriginalPositionSequence : HelloSequence
{
	public Item[] itemList;

	#region Sequence functions

	protected override void Initialize()
	{	
		length = 0f;

		// Remember original positions
		foreach( var item in itemList )
		{
			item.origin = item.target.position;
		}

		base.Initialize();
	}

	protected override void PreSequence()
	{	
		base.PreSequence();
	}

	protected override IEnumerator SequenceRoutine()
	{
		foreach( var item in itemList )
		{		
			// An offset of zero restores the exact Awake position; an offset of (0, 1, 0) places
			// the item one unit above it.
			item.target.position = item.origin + item.offset;
		}

		yield return null;
	}

	#endregion
}
