/*
 * Switches between an active and an inactive sprite on each click, starting active. Start shows
 * the sprite for the initial state, and Toggle can also be called directly.
 */
using UnityEngine;

public class UDToggleButton : UDButton {

  public enum ToggleState {
    ACTIVE, INACTIVE
  }

  private ToggleState state = ToggleState.ACTIVE;

  private tk2dSprite activeSprite;
  private tk2dSprite inactiveSprite;

  private void Start() {
    UpdateSprite();
  }

  protected override void OnValidateComponent(Hello.Validation.ValidationResultHandler pResultHandler) {
    base.OnValidateComponent(pResultHandler);

    activeSprite = GetElement<tk2dSprite>("*/ActiveState");
    inactiveSprite = GetElement<tk2dSprite>("*/InactiveState");
  }

  protected override void OnClicked() {
    base.OnClicked();

    Toggle();
  }

  public void Toggle() {
    // Flipping and then redrawing keeps the visible sprite in step with state; exactly one of the
    // two renderers is enabled afterwards.
    state = (state == ToggleState.ACTIVE ? ToggleState.INACTIVE : ToggleState.ACTIVE);

    UpdateSprite();
  }

  private void UpdateSprite() {
    if(state == ToggleState.ACTIVE) {
      activeSprite.renderer.enabled = true;
      inactiveSprite.renderer.enabled = false;
    } else {
      inactiveSprite.renderer.enabled = true;
      activeSprite.renderer.enabled = false;
    }
  }
}
