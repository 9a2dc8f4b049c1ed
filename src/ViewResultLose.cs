/*
 * Game-over screen view. Validation stores the map, retry and donation buttons and the localized
 * game-over text; buttonExit is taken from the ButtonMap path.
 */
using UnityEngine;
using Hello.Validation;

public class ViewResultLose : View {
	internal UDButton buttonExit;
	internal UDButton buttonRetry;
	internal UDButton buttonMakeDonation;
	internal Globalizedtk2dTextMesh globalizedGameOverText;

	protected override void OnValidateView (ValidationResultHandler pResultHandler)
	{
		this.buttonExit = GetElement<UDButton>("*/ButtonMap");
		this.buttonRetry = GetElement<UDButton>("*/ButtonRetry");
		this.buttonMakeDonation = GetElement<UDButton>("*/ButtonMakeADonation");
		this.globalizedGameOverText = GetElement<Globalizedtk2dTextMesh>("*/Text");
	}

	protected override void OnViewEnabled () {}
	protected override void OnViewDisabled () {}
}
