using UnityEngine;
using Hello.Dependency;

/// <summary>
/// Waiting for an active Unibill client, before granting run rights to this session.
/// </summary>
public class UnibillDependency : IDependency {
	/// <summary>
	/// Seconds of real time since Load before the store wait is reported as a network error.
	/// </summary>
	private const float DEPENDENCY_TIMEOUT = 10f;

	private float startTime = 0f;

	private UDAppSession session;

	public UnibillDependency(UDAppSession pSession) {
		session = pSession;
	}

	#region IDependency implementation

	public void Load() {
		startTime = Time.realtimeSinceStartup;
	}

	public void Update() {
		if (Time.realtimeSinceStartup - startTime >= DEPENDENCY_TIMEOUT) {
			Debug.Log("INTERNET TIMED OUT");
			session.GotoState(new StateNetworkError("Could not connect to store.\nConnection timed out."));
		}
	}

	public bool isLoaded {
		get {
			// True once Store.OpenStore has set session.store.
			return session.store != null;
		}
	}

	#endregion
}
