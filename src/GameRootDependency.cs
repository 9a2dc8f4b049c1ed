/// <summary>
/// Loads the scene named by GameRoot.SCENE_NAME unless the session has a game root; SetResult
/// stores the result there, and isLoaded tests it.
/// </summary>
public class GameRootDependency : SceneResourceDependency<GameRoot>
{
	private UDAppSession session;

	public GameRootDependency(UDAppSession pSession)
	{
		this.session = pSession;
	}

	protected override void SetResult(GameRoot pResult)
	{
		session.gameRoot = pResult;
	}

	public override void Load()
	{
		if (!isLoaded)
		{
			base.BeginSceneLoad(GameRoot.SCENE_NAME, true);
		}
	}

	public override bool isLoaded
	{
		get
		{
			return session.gameRoot != null;
		}
	}
}
