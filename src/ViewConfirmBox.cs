/*
 * Confirmation dialog view. Validation looks up the question label, the OK and Cancel buttons and
 * the OK sequence anchor; the enable and disable hooks do nothing.
 */
using UnityEngine;
using Hello.Validation;

public class ViewConfirmBox : View {
	internal tk2dTextMesh labelQuestion;
	internal UDButton buttonOK;
	internal UDButton buttonCancel;

	internal Transform okRoot;
	public float okRootBasePosX;

	#region implemented abstract members of View

	protected override void OnValidateView (ValidationResultHandler pResultHandler)
	{
		this.buttonOK = GetElement<UDButton>("*/ButtonOK");
		this.buttonCancel = GetElement<UDButton>("*/ButtonCancel");
		this.labelQuestion = GetElement<tk2dTextMesh> ("*/Question");

		// Save sequence anchor's initial position for resetting.
		this.okRoot = GetElement<Transform> ("*/SeqNodeOK");
		// Only the x coordinate is kept, so any reset can restore x alone; y and z are not stored.
		this.okRootBasePosX = okRoot.transform.localPosition.x; // save initial state.
	}

	protected override void OnViewEnabled () {}
	protected override void OnViewDisabled () {}

	#endregion
}
