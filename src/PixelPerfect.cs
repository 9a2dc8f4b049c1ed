/*
 * Keeps an object's scale and position aligned to screen pixels. On first use it picks a scale
 * provider based on which tk2d component sits on the object, and records the object's original
 * scale once. On each PixelPerfectManager.Resized event it divides that original scale by the
 * manager's ScaleX and ScaleY. It then snaps the stored logical position to the pixel grid.
 * _position holds the unsnapped position and transform.position holds the snapped one, so
 * SetPosition and GetPosition work in unsnapped coordinates.
 */
using System;
using UnityEngine;

[AddComponentMenu("Pixel Kit/PixelPerfect/PixelPerfect")]
public class PixelPerfect : MonoBehaviour
{
    const bool IsPixelPerfectPosition = true;
    const bool IsPixelPerfectScale = true;

    /// <summary>
    /// Not serialized; it stops the provider search from repeating after a search that found
    /// nothing.
    /// </summary>
    bool _hasSearchedForScaleObject;

    [SerializeField]
    Vector3 _position;
    [SerializeField]
    Vector3 _originalScale;
    /// <summary>
    /// Serialized so the original scale survives serialization; reading it again from an already
    /// divided scale would apply the division twice.
    /// </summary>
    [SerializeField]
    bool _hasGotOriginalScale;

    tk2dScaleProvider _scaleObject;

    public bool Stretch9SliceVertical = true;
    public bool Stretch9SliceHorizontal = true;

    public bool scale3d = false;

    static tk2dCamera _camera2d;

    public void SetPosition(Vector3 pNewPos)
    {
        _position = pNewPos;
        // The transform is written directly first; if there is no provider, the snap step returns
        // early and this unsnapped position stays.
        transform.position = pNewPos;
        
        SetPixelPerfectPosition();
    }

    public tk2dScaleProvider ScaleObject
    {
        get
        {
            // Lazy load _scaleObject
            if (_scaleObject == null && !_hasSearchedForScaleObject)
            {
                _hasSearchedForScaleObject = true;
                CreateScaleProvider();

                if (_scaleObject == null)
                    return null;

                if (!_hasGotOriginalScale)
                {
                    _hasGotOriginalScale = true;
                    _originalScale = _scaleObject.GetScale();
                }
            }

            return _scaleObject;
        }
    }

    public Vector3 GetPosition()
    {
        return _position;
    }

    void Awake()
    {
        _position = transform.position;
        // _camera2d is static, so every instance overwrites it with whatever tk2dCamera.Instance
        // is when that instance wakes.
        _camera2d = tk2dCamera.Instance;
    }

    void Start()
    {
        PixelPerfectManager.Resized += OnScreenResized;
        // The immediate call sizes the object for the current screen without waiting for the next
        // resize event.
        OnScreenResized();
    }

    void OnDestroy()
    {
        PixelPerfectManager.Resized -= OnScreenResized;
        _scaleObject = null;
    }

    void OnScreenResized()
    {
        Resize();
        SetPixelPerfectPosition();
    }

    void CreateScaleProvider()
    {
        // tk2dSlicedSprite
        var slicedSprite = GetComponent<tk2dSlicedSprite>();
        if (slicedSprite != null)
        {
            _scaleObject = new tk2dScaleSlicedSprite(slicedSprite, this);
            return;
        }

        // tk2dUIMask
        var uiMask = GetComponent<tk2dUIMask>();
        if (uiMask != null)
        {
            _scaleObject = new tk2dScaleMask(uiMask, this);
            return;
        }

        // tk2dTiledSprite
        var tiledSprite = GetComponent<tk2dTiledSprite>();
        if (tiledSprite != null)
        {
            _scaleObject = new tk2dScaleTiledSprite(tiledSprite, this);
            return;
        }

        // tk2dSprite
        var sprite = GetComponent<tk2dBaseSprite>();
        if (sprite != null)
        {
            _scaleObject = new tk2dScaleSprite(sprite);
            return;
        }

        // tk2dTextMesh
        var textMesh = GetComponent<tk2dTextMesh>();
        if (textMesh != null)
        {
            _scaleObject = new tk2dScaleText(textMesh);
            return;
        }

		if (scale3d == true)
		{
			_scaleObject = new tk2dScale3d(this.transform);
			return;
		}
    }

    void Resize()
    {
        if (ScaleObject == null)
            return;

        // Example: screen 1920 wide with native width 960 gives ScaleX 2, which the manager
        // reduces to Resize 1 and ScaleX 1. An original x scale of 1 therefore stays 1, and the
        // provider also receives Resize 1.
        ScaleObject.SetScale(new Vector2(
            _originalScale.x / PixelPerfectManager.ScaleX,
            _originalScale.y / PixelPerfectManager.ScaleY),
            PixelPerfectManager.Resize);
    }

    public void SetRelativeScale(float pScale)
    {
        if (ScaleObject == null)
            return;

        // Same as Resize but multiplied by pScale; a later resize event calls Resize and drops the
        // relative factor again.
        ScaleObject.SetScale(new Vector2(
            pScale * _originalScale.x / PixelPerfectManager.ScaleX,
            pScale * _originalScale.y / PixelPerfectManager.ScaleY),
            PixelPerfectManager.Resize);
    }

    void SetPixelPerfectPosition()
    {
        // Objects with no scale provider are never snapped.
        if (ScaleObject == null)
        {
            return;
        }
        
        Vector3 pixelPerfectPosition =
            PixelPerfectManager.MakePositionPixelPerfect(_position);
        Vector3 currentCamera2dPositionPixelPerfect =
            PixelPerfectManager.MakePositionPixelPerfect(_camera2d.transform.position);

        // Adds back the camera's own sub-pixel remainder so objects follow the camera's snapped
        // grid. Example at 1 unit per pixel: camera x 10.3 snaps to 10, leaving an offset of 0.3;
        // an object at 5.6 snaps to 6 and is placed at 6.3.
        Vector3 cameraOffset = _camera2d.transform.position - currentCamera2dPositionPixelPerfect;
        transform.position = pixelPerfectPosition + cameraOffset;
    }
}
