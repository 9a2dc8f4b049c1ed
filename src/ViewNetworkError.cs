/*
 * Error dialog view: the message text is the element at the Question path, and there is a single
 * OK button.
 */
using UnityEngine;
using Hello.Validation;

public class ViewNetworkError : View {
	
	internal tk2dTextMesh errorMsg;

	internal UDButton buttonOK;

	protected override void OnValidateView(ValidationResultHandler pResultHandler) {
		this.errorMsg = GetElement<tk2dTextMesh>("*/Question");
		this.buttonOK = GetElement<UDButton>("*/ButtonOK");
	}

	protected override void OnViewEnabled () {}
	protected override void OnViewDisabled () {}
}
