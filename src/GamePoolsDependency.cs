using Hello.Dependency;

/// <summary>
/// Makes the prefab pools ready.
/// </summary>
public class GamePoolsDependency : IDependency {
	#region IDependency implementation

	public void Load() {
		HelloPool.Prepare();
	}

	public void Update() {
	}

	public bool isLoaded {
		get {
			return HelloPool.isReady;
		}
	}

	#endregion
}
