using UnityEngine;

/// <summary>
/// Something an Observer can look at.
/// </summary>
public class PointOfInterest : MonoBehaviour {
}
