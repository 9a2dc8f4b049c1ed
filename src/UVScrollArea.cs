using UnityEngine;

/// <summary>
/// The visible part of a HUD meter strip, from start to end (0 to 1 along the strip).
/// </summary>
public class UVScrollArea : MonoBehaviour {

	public float start;
	public float end;
}
