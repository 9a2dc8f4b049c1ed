/*
 * Drives a pooled traffic vehicle along the paths of terrain chunks supplied by a ChunkTraveller.
 * Connect places it on a chunk path with a lane offset whose sign picks the direction. FixedUpdate
 * steers it and tracks its distance along the path, moving to the next or previous chunk at either
 * end. Disconnect freezes it, returns it to its pool and deactivates it once it falls, drops
 * behind the traveller or runs out of chunks.
 */
using System.Collections.Generic;
using Hello.Validation;
using UnityEngine;

public class Traffic : ValidatableMonoBehaviour {
	/// <summary>
	/// Serves both as the fall depth that triggers Disconnect and as the distance a vehicle spawns
	/// behind its path point.
	/// </summary>
	private const float LOOK_AHEAD = 10f;
	public bool isPooled = true;
	private ChunkTraveller traveller;
	private ChunkTerrain chunk;
	public enum modes { AWAY, TOWARDS }
	private modes mode = modes.TOWARDS;
	private NPCCollisionHandler collisionHandler;
	[SerializeField]
	private BoxCar ctrl;
	public CarPIDSteering pidSteering;
	private float splinePos;
	private bool waitingForChunk;
	public TrafficPool pool;
	private float middleOffsetTarget;

	Vector3 targetVector;
	float distanceToTarget;
	Collider skirt;

	//for faster coloring
	[System.NonSerialized]
	public List<Material> tintMaterials;

	protected override void OnValidateComponent(ValidationResultHandler pResultHandler) {
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		if (renderers == null || renderers.Length == 0)
		{
			pResultHandler(new ValidationResult { message = "No Renderers " , source = this});
		}
		else {
			bool atLeastOneMat = false;
			// Play mode keeps the instanced tinted materials for recoloring; edit mode only checks
			// shared materials.
			if (Application.isPlaying) {
				tintMaterials = new List<Material>();
				foreach(var ret in renderers) {
					foreach (var mat in ret.materials) {
						if(mat.HasProperty("_TintColor")) {
							tintMaterials.Add(mat);
							atLeastOneMat = true;
						} 
					}
				}
			}
			else {
				foreach(var ret in renderers) {
					foreach (var mat in ret.sharedMaterials) {
						if(mat.HasProperty("_TintColor")) {
							atLeastOneMat = true;
							break;
						}
					}
				}
			}
			if(atLeastOneMat == false) {
				pResultHandler(new ValidationResult { message = "No Materials with _TintColor " , source = this});
			}
		}

		collisionHandler = GetComponent<NPCCollisionHandler>();
		if(collisionHandler == null) {
			pResultHandler(new ValidationResult { message = "No NPCCollisionHandler on " + name, source = this});
		}
		
		// These after here probably shouldn't run because it's prefab validation
		if(!enabled) {
			return;
		}

		skirt = this.GetElement<BoxCollider>("*/");

		ctrl = GetComponent<BoxCar>();
		if(ctrl == null) {
			pResultHandler(new ValidationResult { message = "Traffic " + name + " doesn't have a controller", source = this});	
		}

		pidSteering = GetComponent<CarPIDSteering>();
		if(pidSteering == null) {
			pResultHandler(new ValidationResult { message = "Traffic " + name + " doesn't have a controller", source = this});	
		}

		// Every vehicle therefore starts play disconnected, pooled and inactive until Connect.
		if(Application.isPlaying) {
			Disconnect();	
		}
	}
	

	bool ShouldBeDriving() {
		return chunk != null && !waitingForChunk;
	}

	void FixedUpdate()
	{
		if (isPooled || traveller == null) {
			return;
		}
		if (transform.position.y < -LOOK_AHEAD) {
			Disconnect();
			return;

		}
		if (waitingForChunk) {
			ConnectToNextChunk();
		}
		if (chunk != null && !waitingForChunk) {

			pidSteering.UpdateSteer(ctrl, GetForwardVector(), Time.deltaTime);

			Vector3 vel = rigidbody.velocity;
			// splinePos grows when driving away and shrinks when coming towards; for example, 20
			// m/s over a 0.02 s step moves it by 0.4.
			splinePos += vel.magnitude * Time.deltaTime * (mode == modes.AWAY? 1f : -1f );

			if (mode == modes.AWAY && splinePos >= chunk.path.length) {
				ConnectToNextChunk();
			}
			else if (mode == modes.TOWARDS && splinePos <= 0) {
				ConnectToPreviousChunk();
			}

			if (GetForwardVector() == Vector3.zero || IsBehindTraveller()) {
				if (IsBehindTraveller()) {
					Disconnect();
				}
				else if (mode == modes.AWAY) {
					if (traveller.ChunkInChunksToWalk(chunk)) {
						WaitForChunk();
					}
					else {
						Disconnect();
					}
				}
				else {
					if (traveller.GetPreviousChunk(chunk)==null) {
						Disconnect();
					}
				}
			}
		}
	}

	bool IsBehindTraveller() {
		// Behind means the traveller is more than 14 units further along z than this vehicle.
		return traveller == null || traveller.transform.position.z > transform.position.z + 14f;
	}

	public Vector3 GetForwardVector() {
		return Vector3.forward *(mode == modes.AWAY? 1f : -1f);
	}

	private void WaitForChunk () {
		waitingForChunk = true;
		rigidbody.velocity = Vector3.zero;
	}

	public void Connect(ChunkTraveller pChunkTraveller, ChunkTerrain pChunkTerrain, float pMiddleOffset, float pSplinePos) {
		isPooled = false;
		middleOffsetTarget = pMiddleOffset;
		// Lanes at offset -9 or 9 use the pool's slow speed and others the fast one; a negative
		// offset drives away, while zero or positive comes towards.
		pidSteering.targetVelocity = pMiddleOffset == -9f ||pMiddleOffset == 9f? pool.slowSpeed : pool.fastSpeed;

		mode = middleOffsetTarget < 0? modes.AWAY : modes.TOWARDS;
		ConnectTraveller(pChunkTraveller);
		ConnectChunk(pChunkTerrain);
		// The splinePos that ConnectChunk sets for a first chunk is overwritten here by the
		// requested position.
		if(chunk != null) {
			splinePos = pSplinePos;
			waitingForChunk = false;

			ctrl.paused = false;

			transform.position = chunk.path.GetPosition(splinePos) + chunk.startAnchor.parent.position;
			Vector3 forwardVector = GetForwardVector();
			if(forwardVector == Vector3.zero) {
				forwardVector = Vector3.forward;
			}
			transform.LookAt(forwardVector + transform.position);
			// Shifts sideways by the offset's size against transform.right, one unit up and
			// LOOK_AHEAD back along world z; for example, offset -9 faces +z and ends 9 units
			// toward -x.
			transform.position = transform.position - transform.right*Mathf.Abs(middleOffsetTarget) + Vector3.up - Vector3.forward * LOOK_AHEAD;

			rigidbody.isKinematic = false;
			rigidbody.useGravity = true;

			ctrl.Reset();
			skirt.enabled = true;

		}
		// Restores full alpha and clears damagedPlayer for the reused vehicle.
		collisionHandler.Reset();
	}
	
	void ConnectTraveller(ChunkTraveller pChunkTraveller) {
		traveller = pChunkTraveller;
	}

	void ConnectChunk(ChunkTerrain pChunkTerrain) {
		gameObject.SetActive(true);
		ChunkTerrain previousChunk = chunk;
		chunk = pChunkTerrain;
		// splinePos carries over between chunks by rebasing: driving away at 52 past a chunk 50
		// long becomes 2, and coming towards at -1 into a chunk 40 long becomes 39.
		if(previousChunk == null) {
			// First chunk	
			splinePos = chunk.path.length;
		}
		else {
			if(mode == modes.AWAY) {
				//This is different because the spline positin is taken to be at the begining of the chunk
				//when going forwards the offset is then the end of the previous chunk.
				splinePos -= previousChunk.path.length;
			}
			else {
				//when going backward, traffic position is taken to be at the end and you
				//want it to be at the begining. So you offset it by the length of its spline
				splinePos += chunk.path.length;
			}
		}
		waitingForChunk = false;
		
	}

	void ConnectToNextChunk() {
		ChunkTerrain next = traveller.GetNextChunk(chunk);
		if (next != null) {
			ConnectChunk(next);
		}
		else {
			// At the end of the chunks, a vehicle driving away waits, while one coming towards is
			// removed.
			if(mode == modes.AWAY) {
				waitingForChunk = true;
			}
			else {
				Disconnect();
			}
		}
	}

	void ConnectToPreviousChunk() {
		ChunkTerrain previous = traveller.GetPreviousChunk(chunk);
		if (previous != null) {
			ConnectChunk(previous);
		}
		else {
			if(mode == modes.AWAY) {
				waitingForChunk = true;
			}
			else {
				Disconnect();
			}
		}
	}

	public void Disconnect() {
		// Stopping the fade keeps a half-finished fade from resuming when the vehicle is reused.
		collisionHandler.StopFade();
			skirt.enabled = false;
		chunk = null;
		ctrl.paused = true;

		isPooled = true;

		// Velocities are zeroed while the body is non-kinematic, then it is left kinematic without
		// gravity so it stays put while pooled.
		rigidbody.isKinematic = false;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		rigidbody.useGravity = false;
		rigidbody.isKinematic = true;

		// Without a pool, the vehicle is only deactivated.
		if(pool != null)
			pool.ReturnToPool(this);
		gameObject.SetActive(false);
	}
}
