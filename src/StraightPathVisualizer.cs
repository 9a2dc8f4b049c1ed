/*
 * Draws an editor gizmo of a flat box roadWidth wide and 10000 long, centred half a unit below the
 * world origin.
 */
using UnityEngine;

public class StraightPathVisualizer : MonoBehaviour {
	public float roadWidth = 20f;
	public Color lineColor = Color.blue;

	void OnDrawGizmos () {
		Gizmos.color = lineColor;
		Gizmos.DrawWireCube( Vector3.zero + Vector3.down*.5f, new Vector3(roadWidth, 0.01f, 10000));
	}
}
