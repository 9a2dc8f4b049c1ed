/*
 * A View with no elements and empty lifecycle hooks; it exposes only a public colour field, which
 * defaults to white.
 */
using UnityEngine;
using Hello.Validation;

public class ViewBackgroundBlack : View {
	public Color color = Color.white;

	#region implemented abstract members of View

	protected override void OnViewEnabled ()
	{
	}

	protected override void OnViewDisabled ()
	{
	}

	protected override void OnValidateView (ValidationResultHandler pResultHandler)
	{
	}

	#endregion
}
