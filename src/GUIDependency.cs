/// <summary>
/// Loads SceneGUI unless the session already has a view manager; SetResult stores the result as
/// that view manager, which is what isLoaded tests.
/// </summary>
public class GUIDependency : SceneResourceDependency<ViewManager>
{
	public const string SCENE_NAME = "SceneGUI";

	private UDAppSession session;

	public GUIDependency(UDAppSession pSession)
	{
		this.session = pSession;
	}

	protected override void SetResult(ViewManager pResult)
	{
		session.viewManager = pResult;
	}

	public override void Load()
	{
		if (!isLoaded)
		{
			base.BeginSceneLoad(SCENE_NAME, true);
		}
	}

	public override bool isLoaded
	{
		get
		{
			return session.viewManager != null;
		}
	}
}
