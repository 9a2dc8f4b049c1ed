/*
 * Adapters that give PixelPerfect a single get/set scale interface over different tk2d components.
 * The base class reports a scale of one and ignores writes. The 3d adapter writes localScale with
 * z forced to 1, the sprite adapter writes tk2d scale, and the text adapter also scales the
 * word-wrap width.
 */
using System;
using UnityEngine;

#region tk2dScaleProvider
[Serializable]
public class tk2dScaleProvider
{
    public virtual Vector3 GetScale()
    {
        return Vector3.one;
    }

    /// <summary>
    /// The pResize value passed by PixelPerfect is not used by any adapter shown here.
    /// </summary>
    public virtual void SetScale(Vector3 value, float pResize)
    { }
}
#endregion

#region tk2dScale3d
public class tk2dScale3d : tk2dScaleProvider
{
    Transform _object;

    public tk2dScale3d(Transform pSelf)
    {
        this._object = pSelf;
    }

    public override Vector3 GetScale()
    {
        return _object.localScale;
    }

    public override void SetScale(Vector3 value, float pResize)
    {
        // GetScale returns the full localScale, but SetScale always writes z as 1.
        _object.localScale = new Vector3(value.x, value.y, 1);
    }
}
#endregion

#region tk2dScaleSprite
public class tk2dScaleSprite : tk2dScaleProvider
{
    internal tk2dBaseSprite _object;

    public tk2dScaleSprite(tk2dBaseSprite pSprite)
    {
        this._object = pSprite;
    }

    public override Vector3 GetScale()
    {
        return _object.scale;
    }

    public override void SetScale(Vector3 value, float pResize)
    {
        _object.scale = value;
    }
}
#endregion

#region tk2dScaleText
public class tk2dScaleText : tk2dScaleProvider
{
    internal tk2dTextMesh _object;
    int _originalWordWrap;

    public tk2dScaleText(tk2dTextMesh pTextMesh)
    {
        this._object = pTextMesh;
        // Captured once at construction, so repeated SetScale calls scale from the original width
        // rather than compounding.
        this._originalWordWrap = _object.wordWrapWidth;
    }

    public override Vector3 GetScale()
    {
        return _object.scale;
    }

    public override void SetScale(Vector3 value, float resize)
    {
        _object.scale = value;
        // Example: original wrap 100 with x scale 0.5 gives 100; the cast truncates toward zero.
        _object.wordWrapWidth = (int)(_originalWordWrap * value.x * 2);
    }
}
#endregion
