/*
 * Drives a horizontal slider whose thumb position comes from a normalized progress value kept
 * between minValue and 1. While pressed, Update turns the touch position into progress measured
 * against the End sprite's local x. SetNormalizedProgress clamps that value, moves the thumbnail
 * and resizes the two tiled middle sprites. The step sound and onChange fire only when the value
 * differs from the previous call. StepColoredSlider snaps progress to evenly spaced steps before
 * passing it to the base method.
 */
using UnityEngine;

public class ColoredSlider : UDButton {
  public Camera camera;
  public Color leftColor, rightColor;
  [Range(0, 1)]public float normalizedProgress;
  internal System.Action<ColoredSlider> onChange;

  public float minValue;

  internal ColoredSliderThumbnail thumbnail;
  internal tk2dSprite startSprite, endSprite;
  internal tk2dTiledSprite leftTiledSprite, rightTiledSprite;

  private tk2dUIItem uiItem;
  private bool pressed;

  private CalmefenSequenceEffectPool soundSliderStepPool;

  protected override void OnValidateComponent(Hello.Validation.ValidationResultHandler pResultHandler) {
    base.OnValidateComponent(pResultHandler);

    thumbnail = GetElement<ColoredSliderThumbnail>("*/Thumbnail");
    startSprite = GetElement<tk2dSprite>("*/Start");
    endSprite = GetElement<tk2dSprite>("*/End");
    leftTiledSprite = GetElement<tk2dTiledSprite>("*/MiddleLeft");
    rightTiledSprite = GetElement<tk2dTiledSprite>("*/MiddleRight");
    soundSliderStepPool = GetAttribute<CalmefenSequenceEffectPool>("SoundSliderStepPool");
  }

  protected virtual void Start() {
    uiItem = GetComponent<tk2dUIItem>();
  }

  protected virtual void Update() {
    if (pressed && camera != null) {
      // Progress is the touch's world x offset from the slider origin divided by the End sprite's
      // local x, which acts as track length; e.g. a touch 150 units right of the origin with End
      // at 300 gives 0.5. Out-of-range results are clamped in SetNormalizedProgress.
      normalizedProgress = (camera.ScreenToWorldPoint(uiItem.Touch.position).x - transform.position.x) / endSprite.transform.localPosition.x;
    }

    // Runs every frame even when not pressed, so values set in the inspector or by other code are
    // re-applied.
    SetNormalizedProgress(normalizedProgress);
  }

  private float oldNormalizedProgress;
  public virtual void SetNormalizedProgress(float pNormalizedProgress) {
    // minValue is applied before Clamp01, so a minValue above 1 still ends up as 1.
    pNormalizedProgress = Mathf.Max(pNormalizedProgress, minValue);
    pNormalizedProgress = Mathf.Clamp01(pNormalizedProgress);

    normalizedProgress = pNormalizedProgress;

    float xPosition = endSprite.transform.localPosition.x * normalizedProgress;
    SetThumbnailPosition(xPosition);

    // Comparing with the previous call's value makes the sound and callback fire once per change
    // rather than every frame; with no onChange subscriber no sound plays either.
    if (onChange != null && oldNormalizedProgress != normalizedProgress) {
      soundSliderStepPool.PlayEffectAt(transform.position, new Quaternion());
      onChange(this);
    }

    oldNormalizedProgress = normalizedProgress;
  }

  public virtual void SetThumbnailPosition(float pPosition) {
    thumbnail.transform.localPosition = new Vector3(pPosition, 0, 0);

    // The left piece is 30 units shorter than the thumb's x and the right piece 60 units shorter
    // than the gap to End; e.g. thumb at 200 with End at 300 gives widths 170 and 40. Both are
    // floored at 0.01 so neither width reaches zero or below.
    leftTiledSprite.dimensions = new Vector2(Mathf.Max(0.01f, pPosition - 30), leftTiledSprite.dimensions.y);
    rightTiledSprite.dimensions = new Vector2(Mathf.Max(0.01f, endSprite.transform.localPosition.x - pPosition - 60), rightTiledSprite.dimensions.y);
  }

  /// <summary>
  /// Setting pressed makes Update start following the touch; OnRelease clears it.
  /// </summary>
  protected override void OnDown() {
    thumbnail.Shrink();
    pressed = true;
  }

  protected override void OnRelease() {
    thumbnail.Grow();
    pressed = false;
  }

  protected override void OnUp() { }
  protected override void OnClicked() { }
}

/// <summary>
/// Shrink and Grow reuse the inherited press handlers: UDButton's OnDown saves the scale, shrinks
/// to 80% and may play the down sound, and OnUp restores the saved scale.
/// </summary>
public class ColoredSliderThumbnail : UDButton {
  public void Shrink() {
    OnDown();
  }

  public void Grow() {
    OnUp();
  }
}

public class StepColoredSlider : ColoredSlider {
  public int steps = 5;
  public int currentStep;
  /// <summary>
  /// Converts a step index to a minimum normalized value; e.g. 1 with 5 steps gives 0.25. With one
  /// step or fewer the assignment is ignored, avoiding a division by zero.
  /// </summary>
  public int minStep {
    set {
      if (steps > 1)
        minValue = (float)value / (steps - 1);
    }
  }

  [HideInInspector]
  public float[] values;

  private float[] stepPositions;

  protected override void Update() {
    if (values.Length != steps) {
      UpdateStepsAndValues();
    }
    base.Update();
  }

  private void UpdateStepsAndValues() {
    if(steps < 0) {
      steps = 0;
    }

    // Step positions are spaced evenly along the End sprite's local x; e.g. End at 400 with 5
    // steps gives 0, 100, 200, 300, 400. They are only used to draw gizmos.
    float delta = endSprite.transform.localPosition.x / (steps - 1);
    stepPositions = new float[steps];
    for (int i = 0; i < steps; i++) {
      stepPositions[i] = delta * i;
    }
  }

  public override void SetNormalizedProgress(float pNormalizedProgress) {
    pNormalizedProgress = Mathf.Clamp01(pNormalizedProgress);

    // Snaps to the nearest multiple of 1/(steps-1): with 5 steps, 0.65 leaves remainder 0.15 of
    // 0.25, at least half a step, so it rounds up to 0.75.
    float delta = 1f / (steps - 1);
    float diff = pNormalizedProgress % delta;
    if (diff < delta / 2) {
      pNormalizedProgress -= diff;
    } else {
      pNormalizedProgress += delta - diff;
    }

    // 0.75 divided by 0.25 rounds to step 3; rounding absorbs float error from the modulo.
    currentStep = Mathf.RoundToInt(pNormalizedProgress / delta);

    base.SetNormalizedProgress(pNormalizedProgress);
  }

  void OnDrawGizmos() {
    if (stepPositions != null && stepPositions.Length > 0) {
      Gizmos.color = Color.cyan;

      foreach (float position in stepPositions) {
        // Draws a cube at each step position along the object's right axis for editor display.
        Vector3 start = transform.position + (transform.right * position);
        Gizmos.DrawCube(start, new Vector3(10, 100, 100));
      }
    }
  }
}
