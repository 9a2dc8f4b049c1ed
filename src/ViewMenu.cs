/*
 * Main menu view. Validation looks up the play, learn-more, donation and sanctuary buttons by path
 * for other code to wire up, and the enable and disable hooks do nothing.
 */
using Hello.Validation;

using UnityEngine;

public class ViewMenu : View {
	internal UDButton buttonPlay;
	internal UDButton buttonLearnMore;
	internal UDButton buttonMakeDonation;
	internal UDButton buttonSanctuary;

	protected override void OnValidateView(ValidationResultHandler pResultHandler) {
		this.buttonPlay =			GetElement<UDButton>("*/ButtonStart");
		this.buttonLearnMore =		GetElement<UDButton>("*/ButtonLearnMore");
		this.buttonMakeDonation =	GetElement<UDButton>("*/ButtonMakeDonation");
		this.buttonSanctuary =		GetElement<UDButton>("*/ButtonSanctuary");
	}

	protected override void OnViewEnabled () {}
	protected override void OnViewDisabled () {}
}
