/*
 * Reuses the sliced-sprite scaling unchanged but accepts only a tk2dTiledSprite.
 */
using System;
using UnityEngine;

#region tk2dScaleTiledSprite
public class tk2dScaleTiledSprite : tk2dScaleSlicedSprite
{
    public tk2dScaleTiledSprite(tk2dTiledSprite pSprite, PixelPerfect pPixelPerfect) : base(pSprite, pPixelPerfect)
    {
    }
}
#endregion
