/*
 * A view that only carries a splash duration; its validation, enable and disable hooks do nothing.
 */
using UnityEngine;
using Hello.Validation;

public class ViewSplash : View {
	public float splashDuration = 2f;

	protected override void OnValidateView(ValidationResultHandler pResultHandler) {}

	protected override void OnViewEnabled () {}
	protected override void OnViewDisabled () {}
}
