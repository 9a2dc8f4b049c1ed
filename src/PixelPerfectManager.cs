/*
 * Static hub for pixel-perfect scaling with tk2d. Other code calls LateUpdate every frame; the
 * first calls initialize the manager once a tk2d camera exists. After each screen-size change
 * reported by ScreenResizeListener, it recomputes the world units per screen pixel and splits the
 * screen-to-native ratio into a power-of-two step (Resize) and a remainder. It then raises
 * Resized. Subscribers read the static fields at that point; before the first recompute, Resize
 * and ScaleMultiplier are 0.
 */
using System;
using UnityEngine;

public class PixelPerfectManager
{
    public static event Action Resized;

    public static float UnitsPerScreenPixelX;
    public static float UnitsPerScreenPixelY;

    public static float ScaleX;
    public static float ScaleY;
    public static float ScaleMultiplier;
    public static float Resize;

    /// <summary>
    /// Starts true so the first initialized LateUpdate computes the scales and raises Resized.
    /// </summary>
    private static bool _screenSizeHasChanged = true;
    /// <summary>
    /// Holds the scene name of the last camera check, so the settings are checked once per scene
    /// name.
    /// </summary>
    private static string _lastSceneIntegrityCheck;
    private static bool _isInitialized;

    public static bool DisablePixelPerfectOnScaleMismatch = true;

    public static void Initialize()
    {
        if (_isInitialized == false)
        {
            // Removing before adding keeps at most one subscription from this class.
            ScreenResizeListener.ScreenResized -= OnScreenResized;
            ScreenResizeListener.ScreenResized += OnScreenResized;

            var camera = tk2dCamera.Instance;
            // Without a camera the manager stays uninitialized, and LateUpdate retries every
            // frame.
            if (camera == null)
                return;
			
            // Example: native width 960 on a 1920-pixel screen gives 0.5 world units per screen
            // pixel.
            UnitsPerScreenPixelX = camera.NativeResolution.x / (Screen.width);
            UnitsPerScreenPixelY = camera.NativeResolution.y / (Screen.height);

            if (_lastSceneIntegrityCheck != Application.loadedLevelName)
            {
                _lastSceneIntegrityCheck = Application.loadedLevelName;
                CheckIntegrity();
            }

            ScaleX = (Screen.width ) / camera.NativeResolution.x;
            ScaleY = (Screen.height ) / camera.NativeResolution.y;
            _isInitialized = true;
            Debug.Log("Init Pixel PerfectManager Successful!");
        }
    }

    static void CheckIntegrity()
    {
        tk2dCamera currentCamera = tk2dCamera.Instance;

        if (currentCamera.CurrentResolutionOverride.autoScaleMode != tk2dCameraResolutionOverride.AutoScaleMode.StretchToFit)
            Debug.LogError("tk2dCameras CurrentResolutionOverride is not set to StretchToFit, it must be for pixel perfect to work");

        if (currentCamera.CameraSettings.orthographicPixelsPerMeter != 1)
            Debug.LogError("tk2dCameras orthographicPixelsPerMeter is not set to 1, it must be for pixel perfect to work");

        if (currentCamera.CameraSettings.orthographicOrigin != tk2dCameraSettings.OrthographicOrigin.BottomLeft)
            Debug.LogError("tk2dCameras orthographicOrigin is not set to BottomLeft, it must be for pixel perfect to work (will not snap to pixelperfect in this mode)");
    }

    /// <summary>
    /// Halves or doubles the scale until it lies in [1,2), counting the steps. Example: 3 becomes
    /// 1.5 after one step, giving 1. 3.2 becomes 1.6, giving 1.5 when the flag is on. 0.6 becomes
    /// 1.2, giving -1.
    /// </summary>
    static float GetResize(float scale, int pCurrentResize = 0)
    {
        if (scale >= 2)
            return GetResize(scale/2, pCurrentResize + 1);
        else if (scale < 1)
            return GetResize(scale*2, pCurrentResize - 1);
        else if (DisablePixelPerfectOnScaleMismatch && scale > 1.5f)
            return pCurrentResize + .5f;
        
        return pCurrentResize;
    }
    
    public static void OnScreenResized()
    {
        _screenSizeHasChanged = true;
    }

    public static void LateUpdate()
    {
        if (!_isInitialized)
            Initialize();

        if (!_isInitialized)
            return;
                
        if (_screenSizeHasChanged)
        {
            _screenSizeHasChanged = false;
            var camera = tk2dCamera.Instance;
            
            UnitsPerScreenPixelX = camera.NativeResolution.x / (
                    Screen.width);
            UnitsPerScreenPixelY = camera.NativeResolution.y / (
                    Screen.height);

            ScaleX = (Screen.width) / camera.NativeResolution.x;
            ScaleY = (Screen.height) / camera.NativeResolution.y;
            // Uses the smaller axis ratio so the step fits both dimensions.
            Resize = GetResize(ScaleX < ScaleY ? ScaleX : ScaleY);

            // Divides ScaleX and ScaleY by 2^Resize, leaving the remainder. Example: ScaleX 2.4
            // and ScaleY 2.2 give Resize 1, so ScaleX becomes 1.2 and ScaleY 1.1.
            if (Resize > 0)
            {
                float resizeMultiplier = Mathf.Pow(.5f, Resize);
                ScaleX *= resizeMultiplier;
                ScaleY *= resizeMultiplier;
            }
            else if (Resize < 0)
            {
                float resizeMultiplier = Mathf.Pow(2, -Resize);
                ScaleX *= resizeMultiplier;
                ScaleY *= resizeMultiplier;
            }

            // Both branches make ScaleMultiplier equal to 2^Resize, the factor just divided out of
            // ScaleX and ScaleY.
            ScaleMultiplier = 1;
            if (Resize < 0)
                ScaleMultiplier *= Mathf.Pow(.5f, -Resize);
            else if (Resize > 0)
                ScaleMultiplier *= Mathf.Pow(2, Resize);

            if (Resized != null)
                Resized();
        }
    }

    public static Vector3 MakePositionPixelPerfect(Vector3 pPos)
    {
        var result = pPos;

        // Rounds to the nearest whole screen pixel. At 0.5 units per pixel, x 3.3 is 6.6 pixels,
        // which rounds to 7 and returns 3.5.
        result.x = Mathf.RoundToInt(result.x / UnitsPerScreenPixelX) *
            UnitsPerScreenPixelX;
        result.y = Mathf.RoundToInt(result.y / UnitsPerScreenPixelY) *
            UnitsPerScreenPixelY;

        return result;
    }

    /// <summary>
    /// Multiplies by 2^Resize and by units per pixel; z is left as is. Example: on a screen exactly
    /// twice native size, 2 × 0.5 = 1, so distances stay unchanged.
    /// </summary>
    public static Vector3 ScaleToPixelPerfect(Vector3 pVector)
    {
        return new Vector3(
            pVector.x * ScaleMultiplier * UnitsPerScreenPixelX,
            pVector.y * ScaleMultiplier * UnitsPerScreenPixelY,
            pVector.z);
    }
}
