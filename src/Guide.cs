/*
 * A serialized guide position within a rectangle, drawn by PixelPerfectGuide as a horizontal
 * and/or vertical gizmo line clipped to that rectangle.
 */
using System;
using UnityEngine;

[Serializable]
public class Guide
{
    public bool IsVertical;
    public bool IsHorizontal;
    public Vector3 Position;

    public void RenderGUI(Vector3 center, Vector3 size)
    {
        // Position is measured from the rectangle's bottom-left corner: with center (50,50) and
        // size (100,100) the corner is (0,0), so Position (0,30) lands at (0,30).
        Vector3 position = Position + (center - size * 0.5f);

        // The bounds are strict, so a guide lying exactly on the top or bottom edge is not drawn;
        // the line spans the full width at position.y.
        if (IsVertical && position.y > center.y - size.y * 0.5f && position.y < center.y + size.y * 0.5f)
        {
            Vector3 start = new Vector3(center.x - size.x * 0.5f, position.y, position.z);
            Gizmos.DrawLine(start, start + new Vector3(size.x, 0, 0));
        }

        // Same rule on the x axis, drawing a full-height line at position.x.
        if (IsHorizontal && position.x > center.x - size.x * 0.5f && position.x < center.x + size.x * 0.5f)
        {
            Vector3 start = new Vector3(position.x, center.y - size.y * 0.5f, position.z);
            Gizmos.DrawLine(start, start + new Vector3(0, size.y, 0));
        }
    }
}
