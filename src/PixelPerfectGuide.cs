/*
 * In the editor, draws the tk2d camera's native-resolution frame as a wire box, plus guide lines.
 * Global guides are shared across instances through a static array and a version counter. Ticking
 * ApplyGlobalGuides publishes this instance's array and bumps the version. Other instances adopt
 * the newer array on their next gizmo draw. Local guides belong to one instance and are drawn in
 * blue.
 */
using UnityEngine;

[AddComponentMenu("Pixel Kit/PixelPerfect/PixelPerfectGuide")]
public class PixelPerfectGuide : MonoBehaviour
{
    static int GlobalGuideVersion;

    /// <summary>
    /// Static, so every instance shares it and it exists only while the scripts stay loaded.
    /// </summary>
    [SerializeField]
    static Guide[] _GlobalGuides = null;

    [SerializeField]
    public Guide[] GlobalGuides;
    [SerializeField]
    public Guide[] LocalGuides;

    public bool ApplyGlobalGuides;
    public Color color = Color.white;
    public bool ShowGlobalGuides = true;
    public bool ShowLocalGuides = true;

    int ThisGlobalGuideVersion = -1;

    void OnDrawGizmos()
    {
        // && binds tighter than ||. An instance with no global array adopts the shared one even
        // when it is null; otherwise it adopts only a newer version.
        if (_GlobalGuides != null && ThisGlobalGuideVersion < GlobalGuideVersion || GlobalGuides == null)
        {
            ThisGlobalGuideVersion = GlobalGuideVersion;
            GlobalGuides = _GlobalGuides;
        }

        if (ApplyGlobalGuides)
        {
            GlobalGuideVersion++;
            ThisGlobalGuideVersion = GlobalGuideVersion;
            _GlobalGuides = GlobalGuides;
            ApplyGlobalGuides = false;
        }

        tk2dCamera camera = GetComponent<tk2dCamera>();
        // Prefers a camera on this object and falls back to the global instance. An inherited
        // configuration supplies the resolution.
        if (camera == null)
            camera = tk2dCamera.Instance;

        if (camera.InheritConfig != null)
            camera = camera.InheritConfig;

        // The frame's bottom-left corner sits at this transform's position, which matches Guide's
        // corner-relative offsets.
        Vector3 center = transform.position + new Vector3(camera.nativeResolutionWidth / 2, camera.nativeResolutionHeight / 2, 0);
        Vector3 size = new Vector3(camera.nativeResolutionWidth, camera.nativeResolutionHeight, 1);

        Gizmos.color = color;
        Gizmos.DrawWireCube(center, size);

        if (ShowGlobalGuides && GlobalGuides != null)
        {
            foreach (Guide guide in GlobalGuides)
                guide.RenderGUI(center, size);
        }

        Gizmos.color = Color.blue;
        if (ShowLocalGuides && LocalGuides != null)
        {
            foreach (Guide guide in LocalGuides)
                guide.RenderGUI(center, size);
        }
    }
}
