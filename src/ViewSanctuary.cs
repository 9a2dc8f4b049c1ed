/*
 * Sanctuary screen view that looks up four buttons and two text meshes when validated.
 */
using UnityEngine;
using Hello.Validation;

public class ViewSanctuary : View {
	internal UDButton donateButton;
	internal UDButton toggleMusicButton;
	internal UDButton menuButton;
	internal UDButton playAgainButton;

	internal Globalizedtk2dTextMesh musicText;
	internal Globalizedtk2dTextMesh infoText;

	protected override void OnValidateView(ValidationResultHandler pResultHandler) {
		this.donateButton = GetElement<UDButton>("*/ButtonDonate");
		this.toggleMusicButton = GetElement<UDButton>("*/ButtonToggleMusic");
		this.menuButton = GetElement<UDButton>("*/ButtonMenu");
		this.playAgainButton = GetElement<UDButton>("*/ButtonPlayAgain");

		// Finds the Text directly under the first ButtonToggleMusic, the same object
		// toggleMusicButton is taken from, so it is that button's label.
		this.musicText = GetElement<Globalizedtk2dTextMesh>("*/ButtonToggleMusic/Text");
		this.infoText = GetElement<Globalizedtk2dTextMesh>("*/InfoText");
	}

	protected override void OnViewEnabled () {}
	protected override void OnViewDisabled () {}
}
