/*
 * Adapts a tk2dUIMask to tk2dScaleProvider by reading and writing the mask's transform.localScale.
 * SetScale takes the new x or y only on an axis that PixelPerfect does not mark for 9-slice
 * stretching, and z always keeps the mask's current value.
 */
using System;
using UnityEngine;

#region tk2dScaleMask
public class tk2dScaleMask : tk2dScaleProvider
{
    internal tk2dUIMask _object;
    PixelPerfect _pixelPerfect;

    public tk2dScaleMask(tk2dUIMask pMask, PixelPerfect pPixelPerfect)
    {
        this._object = pMask;
        this._pixelPerfect = pPixelPerfect;
    }

    public override Vector3 GetScale()
    {
        return _object.transform.localScale;
    }

    public override void SetScale(Vector3 value, float pResize)
    {
        Vector3 scale = _object.transform.localScale;
        // Example: with horizontal stretching on and value (2, 3, 1), only y becomes 3, while x
        // and z stay as they were.
        if (!_pixelPerfect.Stretch9SliceHorizontal)
            scale.x = value.x;
        if (!_pixelPerfect.Stretch9SliceVertical)
            scale.y = value.y;
        _object.transform.localScale = scale;
    }
}
#endregion
