// Stand-in for 2D Toolkit (tk2d): a touch on the UI.
using UnityEngine;

public struct tk2dUITouch
{
	public Vector2 position;
}
