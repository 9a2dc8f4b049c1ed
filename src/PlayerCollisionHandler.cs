/*
 * Forwards physics contacts to listeners: triggers with an enabled RoadEntity go to
 * onObstacleCollision, and collisions with an NPCCollisionHandler go to onTruckCollision, each
 * passing this handler. With no listener, nothing happens.
 */
using UnityEngine;

public class PlayerCollisionHandler : MonoBehaviour {

	public System.Action<PlayerCollisionHandler, RoadEntity> onObstacleCollision;
	public System.Action<PlayerCollisionHandler, NPCCollisionHandler, Collision> onTruckCollision;

	private void OnTriggerEnter(Collider pOther) {
		RoadEntity roadEntity = pOther.GetComponent<RoadEntity>();
		if(roadEntity != null && onObstacleCollision != null && roadEntity.enabled) {
			onObstacleCollision(this, roadEntity);
		}
	}

	private void OnCollisionEnter(Collision col) {
		NPCCollisionHandler npcCollisionHandler = col.gameObject.GetComponent<NPCCollisionHandler>();
		if(npcCollisionHandler != null && onTruckCollision != null) {
			onTruckCollision(this, npcCollisionHandler, col);
		}
	}
}
