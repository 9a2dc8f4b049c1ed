using UnityEngine;

/// <summary>
/// Something on the road the runner can touch: flowers, rocks, the goal.
/// </summary>
public class RoadEntity : MonoBehaviour {

	public virtual void Show(UDAppSession pSession, GameSession pGameSession) {
		gameObject.SetActive(true);
		enabled = true;
	}

	public void ShowAndRotate(UDAppSession pSession, GameSession pGameSession, Quaternion pRotation) {
		transform.localRotation = pRotation;
		Show(pSession, pGameSession);
	}

	public virtual void Hide() {
		gameObject.SetActive(false);
	}
}
