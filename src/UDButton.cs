/*
 * Adds press feedback to the base button. Going down plays a sound, from the per-button
 * AudioSource if set or else a pooled effect, and shrinks the button to 80%. Going up restores the
 * saved scale, and a click plays a pooled release sound. While held, onHeldDown is invoked each
 * frame.
 */
using System;
using UnityEngine;

public class UDButton : Hello2dButton {
  public System.Action onHeldDown;
  public AudioSource overrideClickSound;

  private CalmefenSequenceEffectPool soundButtonDownPool;
  private CalmefenSequenceEffectPool soundButtonUpPool;

  private bool down;

  private Vector3 oldScale = Vector3.one;
  [SerializeField] private bool playSound = true;

  protected override void OnValidateComponent(Hello.Validation.ValidationResultHandler pResultHandler) {
    base.OnValidateComponent(pResultHandler);

    soundButtonDownPool = GetAttribute<CalmefenSequenceEffectPool>("SoundButtonDownPool");
    soundButtonUpPool = GetAttribute<CalmefenSequenceEffectPool>("SoundButtonUpPool");
  }

  protected override void OnUp() {
    transform.localScale = oldScale;
    down = false;
  }

  protected override void OnDown () {
    base.OnDown();

    if (playSound) {
      if (overrideClickSound != null) {
        overrideClickSound.PlayOneShot(overrideClickSound.clip);
      } else {
        soundButtonDownPool.PlayEffectAt(transform.position, new Quaternion());
      }
    }

    // The scale is saved before shrinking so OnUp can restore it; a second down without an up in
    // between would save the already shrunk scale.
    oldScale = transform.localScale;
    transform.localScale *= 0.8f;

    down = true;
  }

  protected override void OnClicked() {
    base.OnClicked();

    if (playSound) {
      soundButtonUpPool.PlayEffectAt(transform.position, new Quaternion());
    }
  }

  void Update () {
    // Invoked once per frame, so the callback's total effect depends on frame rate.
    if (down && onHeldDown != null) {
      onHeldDown();
    }
	}
}
