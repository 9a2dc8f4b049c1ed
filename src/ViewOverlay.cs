/*
 * A View with no elements; validation and the enable and disable hooks are all empty.
 */
using UnityEngine;
using Hello.Validation;

public class ViewOverlay : View {

	#region implemented abstract members of View
	protected override void OnValidateView(ValidationResultHandler pResultHandler) {
	}
	protected override void OnViewEnabled() {
	}
	protected override void OnViewDisabled() {
	}
	#endregion
}
