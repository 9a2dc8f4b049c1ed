using UnityEngine;

/// <summary>
/// Super flower entity.
/// </summary>
public class SuperFlowerEntity : RoadEntity {

    /// <summary>
    /// If the SF was taken by the player
    /// </summary>
    public bool taken = false;

    /// <summary>
    /// Show the SF with the specified pSession and pGameSession.
    /// </summary>
    /// <param name="pSession">P session.</param>
    /// <param name="pGameSession">P game session.</param>
    public override void Show(UDAppSession pSession, GameSession pGameSession) {
        // Reset on every show because pooled instances are reused. Unlike FlowerEntity, this does
        // not increment flowersSpawned.
        taken = false;
        base.Show(pSession, pGameSession);
    }
}
