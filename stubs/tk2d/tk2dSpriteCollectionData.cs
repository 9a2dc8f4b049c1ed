// Stand-in for 2D Toolkit (tk2d): a sprite collection, reduced to its list of sprite names.
using System;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public string[] spriteNames;

	public int GetSpriteIdByName(string pName)
	{
		return Math.Max(Array.IndexOf(spriteNames, pName), 0);
	}
}
