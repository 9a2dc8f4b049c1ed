using UnityEngine;

/// <summary>
/// Flower entity, but it's more like a coin entity. Give stamina when taken.
/// </summary>
public class FlowerEntity : RoadEntity {

    /// <summary>
    /// If the pick up was taken by the player
    /// </summary>
    public bool taken = false;

    /// <summary>
    /// Show the instance with the specified pSession and pGameSession.
    /// </summary>
    /// <param name="pSession">P session.</param>
    /// <param name="pGameSession">P game session.</param>
    public override void Show(UDAppSession pSession, GameSession pGameSession) {
        // Pooled flowers are reused, so taken is cleared on every show; a stale true would stop a
        // recycled flower from being picked up.
        taken = false;
        pGameSession.flowersSpawned++;
        base.Show(pSession, pGameSession);
    }
}
