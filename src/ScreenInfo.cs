/*
 * Shows the screen size and the manager's Resize step on a sibling tk2dTextMesh, refreshing on
 * every Resized event. A missing text mesh only triggers a warning; the update is still subscribed
 * and called.
 */
using UnityEngine;

[AddComponentMenu("Pixel Kit/PixelPerfect/Screen Info")]
public class ScreenInfo : MonoBehaviour
{
    tk2dTextMesh text;

    void Start()
    {
        text = GetComponent<tk2dTextMesh>();
        if (text == null)
            Debug.LogWarning("ScreenInfo needs a tk2dTextMesh");

        PixelPerfectManager.Resized += UpdateText;
        UpdateText();
    }

    void OnDestroy()
    {
        PixelPerfectManager.Resized -= UpdateText;
    }

    void UpdateText()
    {
        // Produces text such as "1920x1080 Resize 1".
        text.text = Screen.width + "x" + Screen.height + " Resize " + PixelPerfectManager.Resize;
        text.Commit();
    }
}
