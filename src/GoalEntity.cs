using UnityEngine;

/// <summary>
/// Goal entity.
/// </summary>
public class GoalEntity : RoadEntity {

	/// <summary>
    /// Hide the goal. Keep it visible, duh.
    /// </summary>
	public override void Hide() {
    }
}
