using UnityEngine;

/// <summary>
/// Rock entity.
/// </summary>
public class RockEntity : RoadEntity {

    /// <summary>
    /// Do the rock BOOM!
    /// </summary>
    public void Explode() {
    }
}
