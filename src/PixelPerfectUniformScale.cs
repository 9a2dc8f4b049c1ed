/*
 * Every frame, rescales one axis of a sprite, starting from the scale captured in Awake, so its
 * proportions follow the screen's aspect ratio. Horizontal adjusts x; otherwise y is adjusted.
 */
using UnityEngine;

public class PixelPerfectUniformScale : MonoBehaviour
{
    private Vector3 originalScale;

    tk2dBaseSprite sprite;
    public bool Horizontal;

    void Awake()
    {
        sprite = GetComponent<tk2dBaseSprite>();
        // Requires a tk2dBaseSprite when Awake runs; the check in Update only covers a sprite that
        // is destroyed later.
        originalScale = sprite.scale;
    }

    void Update()
    {
        if (sprite == null)
            return;

        if (Horizontal == true)
        {
            // UnitsPerScreenPixelX × ScaleY × ScaleMultiplier reduces to the native aspect ratio
            // divided by the screen aspect ratio. A screen with the native aspect therefore leaves
            // x at its original value.
            sprite.scale = new Vector3(
                originalScale.x * PixelPerfectManager.UnitsPerScreenPixelX * PixelPerfectManager.ScaleY * PixelPerfectManager.ScaleMultiplier,
                originalScale.y,
                originalScale.z);
        }
        else
        {
            sprite.scale = new Vector3(
                originalScale.x,
                originalScale.y * PixelPerfectManager.UnitsPerScreenPixelY * PixelPerfectManager.ScaleX * PixelPerfectManager.ScaleMultiplier,
                originalScale.z);
        }
    }
}
