/*
 * Loads the scene named by the current mission's chunk difficulty setting and, once the
 * ChunkSpawnerDifficulty result arrives, links it and the session to each other.
 */
using UnityEngine;

public class ChunkDifficultyDependency : SceneResourceDependency<ChunkSpawnerDifficulty>
{
    private UDAppSession session;

    public ChunkDifficultyDependency(UDAppSession pSession)
    {
        this.session = pSession;
    }

    protected override void SetResult(ChunkSpawnerDifficulty pResult)
    {
        // Setting this field is what makes isLoaded report true, so it must stay in step with the
        // check below.
        session.chunkLevelDesign = pResult;
        pResult.session = session;
        pResult.gameSession = session.gameSession;
    }

    public override void Load()
    {
        string path = this.session.gameSession.mission.chunkDifficultySceneName;
        base.BeginSceneLoad(path, true);
    }

    public override bool isLoaded
    {
        get
        {
            ChunkSpawnerDifficulty script = session.chunkLevelDesign;
            return script != null;
        }
    }
}
