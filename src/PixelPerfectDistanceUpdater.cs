/*
 * Drives a root PixelPerfectDistance. When the screen resizes or the object moves, it calls
 * UpdateDistance once in LateUpdate, and that call cascades through the tree. The updater removes
 * itself once its node gains a parent or is gone.
 */
using UnityEngine;

public class PixelPerfectDistanceUpdater : MonoBehaviour
{
    bool _screenSizeChanged;
    PixelPerfectDistance _distance;
    Vector3 _previousPosition;

    void Awake()
    {
        _distance = GetComponent<PixelPerfectDistance>();
        _previousPosition = transform.position;

        PixelPerfectManager.Resized += OnScreenResized;
    }

    void OnScreenResized()
    {
        // Only sets a flag, so several resizes within one frame lead to a single update.
        _screenSizeChanged = true;
    }

    void LateUpdate()
    {
        if (_distance == null || _distance.Parent != null)
        {
            // A node with a parent is moved by that parent's updates, so this updater is no longer
            // needed.
            Dispose();
            return;
        }

        if (_screenSizeChanged || _previousPosition != transform.position)
        {
            _previousPosition = transform.position;
            _screenSizeChanged = false;
            _distance.UpdateDistance();
        }
    }

    void Dispose()
    {
        // Dispose also runs from OnDestroy after Destroy; removing a handler that is not
        // subscribed leaves the event unchanged.
        PixelPerfectManager.Resized -= OnScreenResized;
        _distance = null;
        Destroy(this);
    }

    void OnDestroy()
    {
        Dispose();
    }
}
