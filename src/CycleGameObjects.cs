/*
 * Shows one child at a time and switches to the next child whenever more than 0.3 seconds have
 * accumulated, wrapping back to the first. Validation records the children, activates the first
 * and hides the rest, so Cycle depends on it having run.
 */
using UnityEngine;
using Hello.Validation;

public class CycleGameObjects : ValidatableMonoBehaviour {
  private const float INTERVAL = 0.3f;

  private Transform[] children;

  private int current;
  private float timer;

  protected override void OnValidateComponent(ValidationResultHandler pHandler) {
    children = transform.GetChildren();
    current = 0;

    if (children.Length <= 0) {
      pHandler(new ValidationResult() {
        message = "Cycle Game Object needs children",
        source = this
      });
    } else {
      children[0].gameObject.SetActive(true);
      for (int i = 1; i < children.Length; i++) {
        children[i].gameObject.SetActive(false);
      }
    }
  }

  public void Cycle() {
    children[current].gameObject.SetActive(false);

    // Modulo wraps the index; with 3 children it goes 0, 1, 2, 0.
    current = (current + 1) % children.Length;

    children[current].gameObject.SetActive(true);
  }

  void Update() {
    timer += Time.deltaTime;

    if (timer > INTERVAL) {
      Cycle();

      timer = 0;
    }
  }
}
