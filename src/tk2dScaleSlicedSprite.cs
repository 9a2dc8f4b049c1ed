/*
 * Adapts a tk2dBaseSprite to tk2dScaleProvider through the sprite's own scale property rather than
 * its transform. SetScale copies x or y from the new value only on an axis that PixelPerfect does
 * not mark for 9-slice stretching, and z stays the sprite's current z.
 */
using System;
using UnityEngine;

#region tk2dScaleSlicedSprite
public class tk2dScaleSlicedSprite : tk2dScaleProvider
{
    internal tk2dBaseSprite _object;
    PixelPerfect _pixelPerfect;

    public tk2dScaleSlicedSprite(tk2dBaseSprite pSprite, PixelPerfect pPixelPerfect)
    {
        this._object = pSprite;
        this._pixelPerfect = pPixelPerfect;
    }

    public override Vector3 GetScale()
    {
        return _object.scale;
    }

    public override void SetScale(Vector3 value, float pResize)
    {
        Vector3 scale = _object.scale;
        if (!_pixelPerfect.Stretch9SliceHorizontal)
            scale.x = value.x;
        if (!_pixelPerfect.Stretch9SliceVertical)
            scale.y = value.y;
        _object.scale = scale;
    }
}
#endregion
