/*
 * Player controller for an animal character, driven by a BoxCar through PID steering toward the
 * chunk traveller's forward vector. Setup resets the speed and finds the boost shield and animator
 * in the spawned character. Steering input is ignored once the session has a result, and Die slows
 * the animal to a stop. Boost raises speed and invulnerability until an easyAnim timer calls
 * EndBoost, which blinks the shield before restoring the normal state.
 */
using EasyAnimate;
using Hello.ChainReaction;
using Hello.Validation;
using CalmefenSequences;
using UnityEngine;

public class PlayerAnimal : PlayerBehaviour {

	/// <summary>
	/// Animator trigger fired when a boost starts.
	/// </summary>
	private const string BOOST_SHIELD_NAME = "Boost";
	public float maxTurnDegrees;
	private BoxCar ctrl;
	private CarPIDSteering pidSteering;
	private ChunkTraveller traveller;

	private CalmefenSequenceEffectPool soundFallingPool;

	private CalmefenSequenceEffectPool soundBoostEndPool;
	private CalmefenSequenceEffectPool soundBoostLoopPool;
	private CalmefenSequenceEffectPool soundBoostStartPool;
	private CalmefenSequencePlayer boostStartPlayer;
	private CalmefenSequencePlayer boostLoopPlayer;
	private CalmefenSequencePlayer boostEndPlayer;

	private Transform boostShield;
	private Animator animalAnimator;
	private ChainReactionRunner chain;

	#region inherited

	protected override void OnValidateComponent(ValidationResultHandler pResultHandler) {


		soundFallingPool = this.GetAttribute<CalmefenSequenceEffectPool> ("SoundAnimalFallingPool");

		soundBoostEndPool = this.GetAttribute <CalmefenSequenceEffectPool> ("SoundBoostEndPool");
		soundBoostLoopPool = this.GetAttribute <CalmefenSequenceEffectPool> ("SoundBoostLoopPool");
		soundBoostStartPool = this.GetAttribute <CalmefenSequenceEffectPool> ("SoundBoostStartPool");

		startSound = this.GetElement<AudioSource>("*/StartSound");
		artRoot = this.GetElement<Transform>("*/ArtRoot");


		// The traveller is searched among the parent's children, so this object must sit under a
		// parent.
		traveller = transform.parent.GetComponentInChildren<ChunkTraveller>();
		if(traveller == null) {
			pResultHandler(new ValidationResult { message = "no traveller" ,source = this});
		}
	
		ctrl = this.GetElement<BoxCar>("*/");

		pidSteering = this.GetElement<CarPIDSteering>("*/");
	}

	#endregion

	protected override void Update (){
		base.Update();

		// Boost sound players are moved with the animal every frame so the sounds follow it.
		if(boostLoopPlayer != null)	
			boostLoopPlayer.transform.position = transform.position;
		if(boostStartPlayer != null)
			boostStartPlayer.transform.position = transform.position;
		if(boostEndPlayer != null)
			boostEndPlayer.transform.position = transform.position;

	}

	public void OnEnabled() {

	}

	public override void Setup(UDAppSession pSession, GameSession pGameSession, GameRoot pGameRoot, Vector3 position, float speed) {
		base.Setup(pSession, pGameSession, pGameRoot, position, speed);

		ctrl.paused = false;
		
		pidSteering.targetVelocity = speed;
		pidSteering.velocityModifier = 1;

		// Looked up after base.Setup, which has already parented the newly instantiated character
		// under artRoot.
		boostShield = this.GetElement<Transform> ("*/Boost");
		animalAnimator = this.GetElement<Transform>("*/Adult").GetComponentInChildren<Animator>();
	}

#region PlayerBehaviour
	public override void TurnLeft() {
		// No steering once the session's result is no longer IN_PROGRESS; a missing session
		// doesn't block input.
		if(gameSession != null && gameSession.result != GameSession.GameResult.IN_PROGRESS) {
			return;
		}
		if(ctrl != null) {
			ctrl.Steer(-maxTurnDegrees);
		}
	}

	public override void TurnRight() {
		if(gameSession != null && gameSession.result != GameSession.GameResult.IN_PROGRESS) {
			return;
		}
		if(ctrl != null) {
			ctrl.Steer(maxTurnDegrees);
		}
	}

	public override void Drive() {
		if(gameSession != null && gameSession.result != GameSession.GameResult.IN_PROGRESS) {
			return;
		}
		if(pidSteering != null) {
			// Runs from FixedUpdate, hence the fixed time step.
			pidSteering.UpdateSteer(ctrl, traveller.carForwardVector, Time.fixedDeltaTime);
		}
	}

	public override void Die() {
		// Only with an animator does the death trigger, the falling sound and the slowdown happen.
		if(animalAnimator != null) {
			animalAnimator.SetTrigger("Die");
			soundFallingPool.PlayEffectAt(transform.position, default(Quaternion));

			// Lerps the speed modifier from its current value to zero over half a second; the
			// runner removes itself when its chain is empty.
			ChainReactionRunner chainRunner = gameObject.GetOrAddComponent<ChainReactionRunner>();
			chainRunner.RemoveWhenEmpty = true;
			chainRunner.chain.Add(new ChainReactionLerpEvent<float>(pidSteering.velocityModifier, 0, 0.5f, Mathf.Lerp, x => { 
				pidSteering.velocityModifier = x;
				Debug.Log("Player velocity modifier: " + pidSteering.velocityModifier);
			}));
		}
		StopSounds();
	}

	internal void Pause ()
	{
		StopSounds();
	}

	internal void Resume ()
	{
		// Sounds resume only after Setup has run.
		if(isSetup) {
			ResumeSounds();
		}
	}

	public void StopSounds()
	{

	}

	public void ResumeSounds()
	{
	}
#endregion
	public override void Boost(float pBoostDuration) {

		if(isBoosting) {
			return;
		}

		// Clearing drops a pending end sequence from an earlier boost, so its delayed actions
		// can't hide the shield or end invulnerability during this boost.
		if(chain!=null) {
			chain.chain.Clear();
		}

		if(boostShield != null) {
			boostShield.gameObject.SetActive(true);
		}
		else {
			Debug.LogError("Boost shield named \"Boost\" cannot be found.");
		}
		boostStartPlayer = soundBoostStartPool.PlayEffectAt(transform.position, default(Quaternion));
		boostLoopPlayer = soundBoostLoopPool.PlayEffectAt(transform.position, default(Quaternion));
		isInvulnerable = true;
		isBoosting = true;

		pidSteering.velocityModifier = gameSession.BOOST_SPEED_MODIFIER;
		animalAnimator.SetTrigger(BOOST_SHIELD_NAME);

		// The easyAnim state named speed_boost calls EndBoost once pBoostDuration seconds have
		// passed.
		easyAnim.Set("speed_boost", new State<float>{StartTime = easyAnim.Now(), duration = pBoostDuration, onCompleted = EndBoost});
	}

	void EndBoost () {
		// Without a shield there is nothing to blink, so the boost ends at once.
		if(boostShield == null) {
			Debug.LogError("Boost shield named \"Boost\" cannot be found.");
			animalAnimator.SetTrigger("Run");
			boostEndPlayer = soundBoostEndPool.PlayEffectAt(transform.position, default(Quaternion));
			boostLoopPlayer.Finish();
			boostLoopPlayer = null;
			isBoosting = false;
			pidSteering.velocityModifier = 1;
			return;
		}
		if(chain == null) {
			chain = gameObject.AddComponent<ChainReactionRunner>();
		}
		chain.RemoveWhenEmpty = true;
		// Each blink hides the shield, waits, shows it and waits again; for example, 3 blinks with
		// a 0.1 s hide and a 0.2 s show take 0.9 s before speed returns to normal.
		for(int i = 1; i <= gameSession.BOOST_NUMBER_OF_BLINKS; i++) {
			chain.chain.AddAction(()=>{boostShield.gameObject.SetActive(false);});
			chain.chain.AddDelay(gameSession.BOOST_HIDE_BLINK_TIME);
			chain.chain.AddAction(()=>{boostShield.gameObject.SetActive(true);});
			chain.chain.AddDelay(gameSession.BOOST_SHOW_BLINK_TIME);
		}

		// Speed and boosting end after the blinks, while invulnerability lasts 0.2 s longer.
		chain.chain.AddAction(()=>{
			animalAnimator.SetTrigger("Run");
			chain.chain.AddAction(()=>{boostShield.gameObject.SetActive(false);});
			soundBoostEndPool.PlayEffectAt(transform.position, default(Quaternion));
			boostLoopPlayer.Finish();
			boostLoopPlayer = null;
			isBoosting = false;
			pidSteering.velocityModifier = 1;
		});

		chain.chain.AddDelay(0.2f);

		chain.chain.AddAction(()=>{isInvulnerable = false;});
	}
}
