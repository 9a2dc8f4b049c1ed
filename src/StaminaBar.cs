/*
 * Shows stamina by widening a tiled cover sprite over the bar as normalized progress falls; it
 * runs in edit mode so the inspector slider previews the result.
 */
using UnityEngine;

[ExecuteInEditMode]
public class StaminaBar : ValidatableMonoBehaviour {
  private const int pixelsToCover = 460;

  [Range(0, 1)]
  public float normalizedProgress;

  private tk2dSprite barIcon, barBackground;
  private tk2dTiledSprite barCover;

  protected override void OnValidateComponent(Hello.Validation.ValidationResultHandler pResultHandler) {
    barIcon = GetElement<tk2dSprite>("*/BarIcon");
    barBackground = GetElement<tk2dSprite>("*/BarBackground");
    barCover = GetElement<tk2dTiledSprite>("*/BarCover");
  }

  void Update() {
    SetNormalizedProgress(normalizedProgress);
  }

  public void SetNormalizedProgress(float pNormalizedProgress) {
    normalizedProgress = pNormalizedProgress;

    // The cover spans the empty share of 460 units; progress 0.25 gives a width of 345, and
    // progress 1 gives zero width.
    barCover.dimensions = new Vector2((1 - pNormalizedProgress) * pixelsToCover, barCover.dimensions.y);
  }
}
