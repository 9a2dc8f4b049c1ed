/*
 * Pause menu view holding the resume, restart and end-game buttons found during validation; it
 * adds no behaviour on enable or disable.
 */
using UnityEngine;
using Hello.Validation;

public class ViewPause : View {
	internal UDButton buttonResume;
	internal UDButton buttonRestart;
	internal UDButton buttonEndGame;

	protected override void OnValidateView (ValidationResultHandler pResultHandler)
	{
		this.buttonResume = GetElement<UDButton>("*/ButtonResume");
		this.buttonRestart = GetElement<UDButton>("*/ButtonRestart");
		this.buttonEndGame = GetElement<UDButton>("*/ButtonEndGame");
	}

	protected override void OnViewEnabled () {}
	protected override void OnViewDisabled () {}
}
