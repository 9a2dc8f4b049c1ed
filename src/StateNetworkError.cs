/*
 * Application state that shows the network error view with the given message and goes to the menu
 * state when its OK button is clicked.
 */
using System.Collections.Generic;
using Hello.Dependency;

public class StateNetworkError : UDBaseState
{
	private string message;

	public StateNetworkError(string pMessage)
	{
		message = pMessage;
	}

	public override void Begin()
	{
		ViewNetworkError errorView = viewManager.GetView<ViewNetworkError>();
		errorView.errorMsg.text = message;
		errorView.buttonOK.onClicked = GotoMenu;
		viewManager.SetShowingViews(new View[] { errorView });
	}

	private void GotoMenu()
	{
		session.GotoState(new StateMenu());
	}

	public override void End()
	{
	}

	public override void Update()
	{
	}

	public override IList<IDependency> GetDependencies()
	{
		// Requiring the GUI lets GotoState route through a loading state first.
		return new IDependency[] { new GUIDependency(session) };
	}
}
