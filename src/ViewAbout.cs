/*
 * About screen view; validation looks up its back button by path so that other code can attach
 * handlers to it.
 */
using UnityEngine;
using Hello.Validation;

public class ViewAbout : View {
	internal UDButton backButton;

	protected override void OnValidateView(ValidationResultHandler pResultHandler) {
		this.backButton = GetElement<UDButton>("*/BackButton");
	}
	
	protected override void OnViewEnabled() {}
	protected override void OnViewDisabled() {}
}
