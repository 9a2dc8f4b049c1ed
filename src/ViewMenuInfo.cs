/*
 * Info screen view whose only element is a forward button, stored as buttonNext from the
 * ButtonForward path.
 */
using UnityEngine;
using Hello.Validation;

public class ViewMenuInfo : View {
	internal UDButton buttonNext;

	protected override void OnValidateView (ValidationResultHandler pResultHandler)
	{
		buttonNext = GetElement<UDButton>("*/ButtonForward");
	}

	protected override void OnViewEnabled () {}
	protected override void OnViewDisabled () {}
}
