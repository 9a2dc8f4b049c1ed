/*
 * Abstract base for the player. Setup stores the sessions, spawns the mission's character under
 * artRoot, initializes its donation-affected objects, places the player and enables its colliders.
 * Update counts down timed invulnerability, maps the arrow and A/D keys to TurnLeft and TurnRight,
 * and advances easyAnim, while FixedUpdate calls Drive. Subclasses supply the movement, boost and
 * death behaviour.
 */
using System.Collections.Generic;
using EasyAnimate;
using Hello.Validation;
using UnityEngine;

public abstract class PlayerBehaviour : ValidatableMonoBehaviour {
	public const float INVULNERABLE_TIME = 2f;
	public bool isBoosting { get; protected set; }
	public AudioSource startSound;
	public PlayerCollisionHandler collisionHandler;
	public GameRoot gameRoot;
	protected GameSession gameSession;
	protected Transform artRoot;
	private float invulnerableTimer;

	private bool savedColliders;
	private List<Collider> usedColliders;

	internal GameObject character;
	private UDAppSession session;

	/// <summary>
	/// Animation timing uses Time.time as its clock.
	/// </summary>
	protected EasyAnimate.EasyAnimate easyAnim = new EasyAnimate.EasyAnimate( () => Time.time );

	protected bool isSetup;
	public bool isInvulnerable;

	public virtual void Setup(UDAppSession pSession, GameSession pGameSession, GameRoot pGameRoot, Vector3 position, float speed) {
		session = pSession;
		gameSession = pGameSession;

		collisionHandler = GetComponentInChildren<PlayerCollisionHandler>();
		// The object is activated here, while Teardown deactivates it.
		gameObject.SetActive(true);
		gameRoot = pGameRoot;

		character = Instantiate(gameSession.mission.characterPrefab) as GameObject;
		character.transform.parent = artRoot;
		character.transform.localPosition = Vector3.zero;
		character.transform.localEulerAngles = Vector3.zero;

		var affected = character.GetComponentsInChildren<DonationAffectedObject>();
		foreach(var o in affected) {
			o.Initialize(session.donationHandler);
		}

		// Placed one unit above the requested position, with no rotation.
		transform.position = Vector3.up + position;
		transform.rotation = Quaternion.identity;
		isBoosting = false;


		// The list is filled only on the first Setup, with the colliders enabled at that moment,
		// including ones on inactive children.
		if(!savedColliders) {
			usedColliders = new List<Collider>();
			Collider[] colliders = GetComponentsInChildren<Collider>(true);
			foreach(var col in colliders) {
				// I'm making this a blacklist instead of a whitelist so if I can't
				// read your mind and you add something it will break
				if(col.enabled) {
					usedColliders.Add(col);
				}
			}
			savedColliders = true;
		}

		SetCollision(true);

		isSetup = true;
	}

	///<param name="pDuration">time in seconds</param>
	public void MakeInvulnerable(float pDuration) {
		invulnerableTimer = pDuration;
		isInvulnerable = true;
	}

	public virtual void Teardown() {
		gameObject.SetActive(false);
	}

	protected virtual void Update () {

		// Only timer-driven invulnerability is cleared here, once, when the countdown passes zero.
		if(invulnerableTimer > 0) {
			invulnerableTimer-=Time.deltaTime;
			if(invulnerableTimer <= 0) {
				isInvulnerable = false;
			}
		}

		if(Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A)) {
			TurnLeft();
		}
		if(Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D)) {
			TurnRight();
		}

		easyAnim.Update();
	}

	void FixedUpdate () {
		Drive();
	}

	public abstract void TurnLeft();
	public abstract void TurnRight();

	public abstract void Drive();

	/// <param name="pBoostDuration">
	/// How long in seconds to boost
	/// </param>
	public abstract void Boost(float pBoostDuration);

	public abstract void Die();

	/// <summary>
	/// Toggles only the colliders recorded in Setup, so Setup must have run first.
	/// </summary>
	public void SetCollision(bool pOn) {
		foreach(var ret in usedColliders) {
			ret.enabled = pOn;
		}
	}
}
