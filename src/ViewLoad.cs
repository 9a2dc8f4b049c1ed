/*
 * Loading-screen view that looks up its white fade background, a box collider used as an input
 * blocker and the loader sequence anchor; its enable and disable hooks do nothing.
 */
using Hello.Validation;

using UnityEngine;

public class ViewLoad : View {
	private MeshRenderer fadeBackground;
	private BoxCollider inputBlocker;

	Transform loaderNode;

	protected override void OnValidateView (ValidationResultHandler pResultHandler)
	{
		this.fadeBackground = GetElement<MeshRenderer>("*/BackgroundWhite");
		this.inputBlocker = GetElement<BoxCollider>("*/InputBlocker");
		this.loaderNode = GetElement<Transform>("*/SeqNodeLoader");
	}

	protected override void OnViewEnabled(){}
	protected override void OnViewDisabled(){}
}
