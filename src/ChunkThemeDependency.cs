/// <summary>
/// Loads the mission's chunk theme scene unless the session already holds a chunk terrain theme;
/// SetResult stores the result there, and isLoaded tests that same field.
/// </summary>
public class ChunkThemeDependency : SceneResourceDependency<ChunkSpawnerGraphic>
{
	private UDAppSession session;
	private Mission mission;

	public ChunkThemeDependency(UDAppSession pSession, Mission pMission)
	{
		this.session = pSession;
		this.mission = pMission;
	}

	protected override void SetResult(ChunkSpawnerGraphic pResult)
	{
		session.chunkTerrainTheme = pResult;
	}

	public override void Load()
	{
		if (!isLoaded)
		{
			base.BeginSceneLoad(mission.chunkThemeSceneName, true);
		}
	}

	public override bool isLoaded
	{
		get
		{
			return session.chunkTerrainTheme != null;
		}
	}
}
