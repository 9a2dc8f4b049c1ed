/*
 * Base of the application states, which the session begins and ends and UDRunner ticks each frame.
 */
using System.Collections.Generic;
using Hello.Dependency;

/// <summary>
/// Base of all application states.
/// </summary>
public abstract class UDBaseState
{
	public UDAppSession session;

	public ViewManager viewManager
	{
		// This is null until the session assigns itself in GotoState.
		get { return session == null ? null : session.viewManager; }
	}

	public abstract void Begin();

	public abstract void End();

	public abstract void Update();

	public abstract IList<IDependency> GetDependencies();

	public virtual void OnApplicationPause(bool pauseStatus) {}
}
