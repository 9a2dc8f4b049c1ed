/*
 * Runs one round of the runner game: Setup wires the session, HUD, chunk traveller, player,
 * poacher spawner, goal and player collision callbacks, then resumes time. Each frame Update
 * spends or drains stamina, refreshes the HUD, moves WINNING and LOSING on to WON and LOST after
 * their timers, and asks the spawner for poachers behind the player. Collisions, shots, the editor
 * debug key and the hourly drain all go through ChangeStamina, which clamps stamina to 0..1 and
 * decides between an extra life and the losing path. OnValidateComponent must fill the scene
 * references and pools before Setup, and Setup must run before any collision callback or Update
 * stamina step.
 */
using Hello.ChainReaction;
using UnityEngine;
using Hello.Validation;
using System.Collections.Generic;

/// <summary>
/// GameRoot.
/// </summary>
public class GameRoot : ValidatableMonoBehaviour {

    #region Inspector

    /// <summary>
    /// The sound played when the selected character is a rhino.
    /// </summary>
    public AudioClip rhinoSound;

    /// <summary>
    /// The sound played when the selected character is an elephant.
    /// </summary>
    public AudioClip elephantSound;

    public const string SCENE_NAME = "SceneGame";
    
    #endregion

    #region Private variables

    // Model
    private GameSession gameSession;

    // PHYSICAL ATTRIBUTES
    private CalmefenSequenceEffectPool obstacleEffectPool, truckEffectPool, flowerPickupEffectPool, superFlowerPickupEffectPool;

    // SOUNDS ATTRIBUTES
    private CalmefenSequenceEffectPool soundCrashObstaclePool, soundCrashSuperFlowerPool, soundCrashTrafficPool,
    soundWinPool, soundLosePool;

    /// <summary>
    /// Counts down from gameSession.WINNING_TIME, set when the goal is hit; Update turns WINNING
    /// into WON once it reaches zero or below.
    /// </summary>
    float winningTimer;
    /// <summary>
    /// Counts down from gameSession.LOSING_TIME, set on the no-extra-life death path; Update turns
    /// LOSING into LOST at zero or below.
    /// </summary>
    float losingTimer;

    /// <summary>
    /// Pickup sounds come from pools named PICKUP_CHAIN_POOL plus an index 0 to 6, and
    /// pickupsCounter picks the next one, so successive flowers play successive sounds and the
    /// seventh wraps back to index 0.
    /// </summary>
    private const int numberOfPickupsSounds = 7;
    private int pickupsCounter;
    private const string PICKUP_CHAIN_POOL = "SoundPickupChainPool";

    /// <summary>
    /// Set in SharedInit and compared against RHINO and ELEPHANT to pick the start sound.
    /// </summary>
    Mission.GameAnimal chosenAnimal;
    
    internal PlayerAnimal currentPlayer;

    /// <summary>
    /// Filled from gameSession.SPEED_RUNNING in SharedInit and handed to currentPlayer.Setup, so
    /// SharedInit has to run first.
    /// </summary>
    private float currentPlayerSpeed;

    public ChunkTraveller traveller;

    /// <summary>
    /// Null until Setup creates it; poachersInUse and Update check for null so Pause, Resume and
    /// Update work before Setup.
    /// </summary>
    private EvilTruckSpawner evilTruckSpawner;

    private ViewHUD hud;

    /// <summary>
    /// Reparented onto the player in SharedInit with zero local position and rotation, so the audio
    /// listener follows the runner.
    /// </summary>
    private Transform audioListenerHolder;

    /// <summary>
    /// Poachers appear at the player's position minus 25 units along world forward.
    /// </summary>
    private const float SPAWN_DISTANCE_BEHIND_PLAYER = 25f;

    /// <summary>
    /// Holds only the four visual effect pools built in OnValidateComponent; Teardown calls
    /// Teardown on each of these.
    /// </summary>
    private IAttributePool[] managedPools;

    /// <summary>
    /// Seconds the extra-life chain takes to lerp stamina from 0 to 1.
    /// </summary>
    private float refillStaminaDuration = 1f;

    /// <summary>
    /// Set when an extra life is spent so a second debit cannot happen while stamina is still 0
    /// during the refill; the last step of the extra-life chain clears it.
    /// </summary>
    private bool isDying = false;

    #endregion

    #region Public getters

    /// <summary>
    /// Gets the poachers in use.
    /// </summary>
    /// <value>The poachers in use.</value>
    public List<EvilPoacher> poachersInUse { get { return evilTruckSpawner == null ? new List<EvilPoacher>() : evilTruckSpawner.inUse; } }

    #endregion

    #region Validation

    /// <summary>
    /// Resolves the traveller and runner by path and the pools by name. The assignments inside the
    /// array initializer both store each effect pool in its field and collect it into managedPools.
    /// </summary>
    protected override void OnValidateComponent(ValidationResultHandler pResultHandler) {
        traveller = this.GetElement<ChunkTraveller>("/ChunkTraveller");
        currentPlayer = this.GetElement<PlayerAnimal>("/Runner");


        managedPools = new IAttributePool[] {
            obstacleEffectPool = this.GetAttribute<CalmefenSequenceEffectPool>("ExplosionPool"),
            truckEffectPool = this.GetAttribute<CalmefenSequenceEffectPool>("DustPool"),
            flowerPickupEffectPool = this.GetAttribute<CalmefenSequenceEffectPool>("FlowerEffectPool"),
            superFlowerPickupEffectPool = this.GetAttribute<CalmefenSequenceEffectPool>("SuperFlowerEffectPool"),
        };


        audioListenerHolder = this.GetElement<AudioListenerHolder>("AudioListenerHolder").transform;

        // Requests the pools "SoundPickupChainPool0" to "SoundPickupChainPool6", the same names
        // the flower handler builds from pickupsCounter; the handler looks them up again by name
        // since nothing is stored here.
        for (int i = 0; i < numberOfPickupsSounds; i++) {
            this.GetAttribute<CalmefenSequenceEffectPool>(PICKUP_CHAIN_POOL + Mathf.Clamp(i, 0, numberOfPickupsSounds));
        }

        soundCrashObstaclePool = this.GetAttribute<CalmefenSequenceEffectPool>("SoundCrashObstaclePool");
        soundCrashSuperFlowerPool = this.GetAttribute<CalmefenSequenceEffectPool>("SoundCrashSuperFlowerPool");
        soundCrashTrafficPool = this.GetAttribute<CalmefenSequenceEffectPool>("SoundCrashTrafficPool");
        soundWinPool = this.GetAttribute<CalmefenSequenceEffectPool>("SoundGameWinPool");
        soundLosePool = this.GetAttribute<CalmefenSequenceEffectPool>("SoundGameLosePool");
    }

    #endregion
    
    #region Public methods

    /// <summary>
    /// With timeScale 0, Time.deltaTime is 0, so Update's stamina drain and win/lose timers freeze
    /// too; poacher shooting is paused separately.
    /// </summary>
    public void Pause() {
        Time.timeScale = 0f;
        currentPlayer.Pause();
        foreach (EvilPoacher pPoacher in poachersInUse) {
            pPoacher.scanner.PauseShoot(true);
        }
    }
    /// <summary>
    /// Called at the end of Setup, SetupStartScreen and the extra-life chain.
    /// </summary>
    public void Resume() {
        Time.timeScale = 1f;
        currentPlayer.Resume();
        foreach (EvilPoacher pPoacher in poachersInUse) {
            pPoacher.scanner.PauseShoot(false);
        }
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    private void Update() {
        // Editor-only keys: 1 forces an immediate win with both mission flags set, skipping the
        // WINNING timer; 2 drains stamina to zero through ChangeStamina, which leads to an extra
        // life or death.
        if (Application.isEditor) {
            if (Input.GetKeyDown(KeyCode.Alpha1)) {

                MusicHandler.instance.Stop();

                currentPlayer.SetCollision(false);
                gameSession.mission.noDamageTaken = true;
                gameSession.mission.pickupLimitReached = true;

                soundWinPool.PlayEffectAt(currentPlayer.transform.position);
                gameSession.result = GameSession.GameResult.WON;
            }

            if (Input.GetKeyDown(KeyCode.Alpha2)) 
                ChangeStamina(-gameSession.stamina);
        }

        // The WINNING branch returns, so stamina, HUD and poacher spawning stop for that frame.
        // LOSING falls through, but ChangeStamina ignores changes outside IN_PROGRESS, so only the
        // HUD refresh and spawning still run.
        if (gameSession != null && gameSession.result == GameSession.GameResult.WINNING) {
            winningTimer -= Time.deltaTime;
            if (winningTimer <= 0f) {
                gameSession.result = GameSession.GameResult.WON;
            }
            return;
        }
        else if (gameSession != null && gameSession.result == GameSession.GameResult.LOSING) {
            losingTimer -= Time.deltaTime;
            if (losingTimer <= 0f) {
                gameSession.result = GameSession.GameResult.LOST;
            }
        }

        if (gameSession != null) {
            if (currentPlayer.isBoosting) {
                // Boosting spreads BOOST_COST over BOOST_DURATION: with cost 0.5, duration 2 and
                // deltaTime 0.02, each frame changes stamina by -0.005, about 0.5 over the 2
                // seconds. The running branch passes STAMINA_LOSS_PER_SECOND without negating it,
                // so its sign sets the direction.
                ChangeStamina(Time.deltaTime / gameSession.BOOST_DURATION * -gameSession.BOOST_COST);
            } else {
                ChangeStamina(Time.deltaTime * gameSession.STAMINA_LOSS_PER_SECOND);
            }

            if (hud != null) {
                hud.SetStaminaBar(gameSession.stamina);
                hud.UpdateFlowerCount(gameSession.flowersTaken, gameSession.mission.flowersTotal);

                // Below 0.24 the low-health sequence is set to loop and Play is called every
                // frame; once stamina rises again, loop is cleared so the current pass plays out
                // and stops.
                if (gameSession.stamina < 0.24f) {
                    hud.sequenceLowHealth.loop = true;
                    hud.sequenceLowHealth.Play();
                }
                else if(hud.sequenceLowHealth.isPlaying) {
                    hud.sequenceLowHealth.loop = false;
                }
                
            }
        }

        if (evilTruckSpawner != null && evilTruckSpawner.ShouldSpawn()) {
            // The spawner decides when; this sets where (25 units behind the player) and passes
            // the mission's poacher hit points.
            evilTruckSpawner.Spawn(currentPlayer.transform.position - Vector3.forward * SPAWN_DISTANCE_BEHIND_PLAYER, currentPlayer.transform, traveller, gameSession.mission.evilPoacherHp);
        }
    }

    /// <summary>
    /// Subtracts this frame's deltaTime from the referenced timer and reports whether it has
    /// reached zero or below.
    /// </summary>
    private bool TickTimer(ref float pTimer) {
        pTimer = pTimer - Time.deltaTime;
        if (pTimer <= 0f) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Resets the mission flags, points the follow camera at the traveller's PointOfInterest, picks
    /// the start sound, sets the running speed and moves the audio listener onto the player.
    /// </summary>
    private void SharedInit(Mission.GameAnimal pAnimal, Observer followCam) {
        // Reinit stuff
        gameSession.mission.pickupLimitReached = false;
        gameSession.mission.noDamageTaken = true;

        // Start following the player
        followCam.Observe(traveller.GetComponent<PointOfInterest>());

        // Choose the correct character and player's animation speed
        chosenAnimal = pAnimal;
        // Animals other than RHINO and ELEPHANT keep whatever clip startSound already has.
        if (chosenAnimal == Mission.GameAnimal.RHINO) {
            currentPlayer.startSound.clip = rhinoSound;
        }
        else if (chosenAnimal == Mission.GameAnimal.ELEPHANT) {
            currentPlayer.startSound.clip = elephantSound;
        }

        currentPlayerSpeed = gameSession.SPEED_RUNNING;

        // Player audio listener
        audioListenerHolder.parent = currentPlayer.transform;
        audioListenerHolder.localPosition = Vector3.zero;
        audioListenerHolder.localEulerAngles = Vector3.zero;

        currentPlayer.startSound.Play();
    }

    /// <summary>
    /// Sets up the start screen.
    /// </summary>
    public void SetupStartScreen(GameSession pSession, ChunkSpawnerGraphic pChunkSpawnerGraphic) {
        // Only restores time and poacher shooting; gameSession and hud stay as they were, so
        // Update's session block does not run if Setup never has.
        Resume();
    }

    /// <summary>
    /// Setup this instance.
    /// </summary>
    public void Setup(UDAppSession pSession, GameSession pGameSession, ChunkSpawnerGraphic pChunkSpawnerGraphic, ChunkSpawnerDifficulty pDiffSpawner, ViewHUD pHud) {
        // hud and gameSession are assigned first because SharedInit, the collision handlers and
        // Update all read them.
        hud = pHud;
        gameSession = pGameSession;
        
        hud.sweetSpotRoot.gameObject.SetActive(true);
        hud.buttonBoost.gameObject.SetActive(true);

        SharedInit(pGameSession.mission.gameAnimal, pChunkSpawnerGraphic.followCam);

        // Main character init
        traveller.Setup(pSession, gameSession.mission, pDiffSpawner, pChunkSpawnerGraphic, currentPlayer.rigidbody, 500f);
        // The player starts with Vector3.forward * 40 and the speed SharedInit chose.
        currentPlayer.Setup(pSession, gameSession, this, Vector3.forward * 40f, currentPlayerSpeed);

        // The evil bastards
        evilTruckSpawner = new EvilTruckSpawner(
            gameSession.mission.minDurationToFirstEvilPoacher, 
            gameSession.mission.spawnEvilPoacherInterval,
            gameSession.mission.maxSimultaneousEvilPoachers
        );

        // Goal
        GameObject goalObj = Instantiate(gameSession.mission.goal.gameObject) as GameObject;
        pDiffSpawner.goal = goalObj.GetComponent<GoalEntity>();
        pDiffSpawner.goal.transform.parent = pDiffSpawner.transform;
        // The goal instance is parented under the difficulty spawner and parked 10000 units below
        // it.
        pDiffSpawner.goal.transform.localPosition = Vector3.zero + Vector3.down * 10000f;

        // Each DonationAffectedObject under the goal is initialized with the app session's
        // donation handler.
        DonationAffectedObject[] donAffObjs = goalObj.GetComponentsInChildren<DonationAffectedObject>();
        foreach (DonationAffectedObject donAffObj in donAffObjs) {
            donAffObj.Initialize(pSession.donationHandler);
        }


        // Collision detection
        currentPlayer.collisionHandler.onTruckCollision = TruckCollisionHandler;
        // Both handlers read gameSession and hud, which is why these callbacks are wired only
        // after those fields are set.
        currentPlayer.collisionHandler.onObstacleCollision = RoadEntityCollisionHandler;

        // Update the flowers
        if(hud != null) { 
            hud.UpdateFlowerCount(gameSession.flowersTaken, gameSession.mission.flowersTotal);
        }

        Resume();
    }

    /// <summary>
    /// Die to this instance. Called by hud.
    /// </summary>
    public void Die() {
        // Only stops the traveller; unlike the stamina death path it changes neither the result,
        // the music nor the player.
        traveller.Stop();
    }

    /// <summary>
    /// Changes the stamina.
    /// </summary>
    /// <param name="value">Value.</param>
    public void ChangeStamina(float value) {        
        // Once the result leaves IN_PROGRESS, stamina is frozen. The extra-life lerp and Boost
        // write stamina directly and do not pass through here.
        if (gameSession.result != GameSession.GameResult.IN_PROGRESS) {
            return;
        }

        // Clamped to 0..1: 0.9 + 0.3 gives 1.0 and 0.1 - 0.25 gives 0.
        gameSession.stamina = Mathf.Clamp01(gameSession.stamina + value);

        if (gameSession.stamina <= 0f && !isDying) {

            // Tries to debit one "extralife" through Unibiller; on success the refill chain
            // starts, otherwise the player dies, the traveller stops, music stops, the lose sound
            // plays and the result becomes LOSING for Update to finish as LOST.
            if (Unibiller.DebitBalance("extralife", 1)) {
                Debug.Log("Use extra life.");
                UseExtraLife();
                isDying = true;
            }
            else {
                Debug.Log("No extra life, dies.");
                currentPlayer.Die();
                traveller.Stop();
                losingTimer = gameSession.LOSING_TIME;

                MusicHandler.instance.Stop();

                soundLosePool.PlayEffectAt(currentPlayer.transform.position);

                gameSession.result = GameSession.GameResult.LOSING;
            }
        }

        if (hud != null) {
            // Two thresholds: one decides whether the boost button may show, the other whether it
            // should hide.
            hud.UpdateBoostButton(gameSession.stamina >= gameSession.SHOW_BOOST_BUTTON_LIMIT, gameSession.stamina <= gameSession.HIDE_BOOST_BUTTON_LIMIT);
        }
    }

    /// <summary>
    /// Reuses one ChainReactionRunner on this object, clearing its chain first. Steps: fire the
    /// "Use" trigger, wait 0.5 s, lerp stamina 0 to 1 into both the session and the bar, then call
    /// Resume and clear isDying.
    /// </summary>
    private void UseExtraLife() {
        hud.UpdateExtraLives();

        ChainReactionRunner chain = gameObject.GetOrAddComponent<ChainReactionRunner>();
        chain.chain.Clear();
        chain.chain.AddAction(() => hud.extraLifeAnimator.SetTrigger("Use"));
        chain.chain.AddDelay(0.5f);
        chain.chain.Add(new ChainReactionLerpEvent<float>(0f, 1f, refillStaminaDuration, Mathf.Lerp, (float p) => { gameSession.stamina = p; hud.SetStaminaBar(p); }));
        chain.chain.AddAction(() => { Resume(); isDying = false; });
    }

    /// <summary>
    /// Handler for collision with traffic.
    /// </summary>
    /// <param name="pPlayer">Player collision handler.</param>
    /// <param name="pTruck">Truck collision handler.</param>
    /// <param name="pCol">Collision.</param>
    protected void TruckCollisionHandler(PlayerCollisionHandler pPlayer, NPCCollisionHandler pTruck, Collision pCol) {
        Debug.Log("TruckCollisionHandler!");

        // damagedPlayer makes each truck hurt the player at most once, and nothing happens once
        // the round is not in progress.
        if (pTruck.damagedPlayer || gameSession.result != GameSession.GameResult.IN_PROGRESS)
            return;

        pTruck.damagedPlayer = true;

        soundCrashTrafficPool.PlayEffectAt(pTruck.transform.position);

        truckEffectPool.PlayEffectAt(pTruck.transform.position);

        // Don't let the player die if in invulnerable mode
        if (currentPlayer != null && !currentPlayer.isInvulnerable) {
            gameSession.mission.noDamageTaken = false;
            ChangeStamina(gameSession.POACHER_CAR_DAMAGE);
            hud.sequenceDamageShake.Play();
        }
        
        // Exlode the bastards!
        pTruck.GetComponent<BoxCar>().paused = true;
        // Pausing and disabling the BoxCar leaves the rigidbody to the explosion impulse below.
        pTruck.GetComponent<BoxCar>().enabled = false;

        // Calculate the collision point
        Vector3 hitPoint = Vector3.zero;
        // Averages the contact points, for example (0,0,0) and (2,0,4) give (1,0,2).
        foreach (ContactPoint contactPoint in pCol.contacts) {
            hitPoint += contactPoint.point;
        }

        // Calculate th average, if more than 1 collision
        hitPoint /= pCol.contacts.Length;

        // Calculate the explosion position a little above the ground.
        Vector3 explosionPos = hitPoint;
        // The explosion origin is pinned to world height -1 whatever the contact height.
        explosionPos.y = -1.0f;

        // Calculate the strenght of the force so than it won't be too much for big amount of velocity.
        float truckVelocityScale = pCol.relativeVelocity.magnitude * 1f;

        // Do not apply ridiculous levels of force to the truck
        float explosionForce = Mathf.Min(truckVelocityScale, 10f);

        // Do not apply small levels of force to the truck. Keep some style in it's den!s
        explosionForce = Mathf.Max(explosionForce, 1f);
        // Force is the relative speed clamped to 1..10, so 25 gives 10 and 0.4 gives 1, applied as
        // an impulse with radius 10 and no upward modifier.
        pTruck.rigidbody.AddExplosionForce(explosionForce, explosionPos, 10f, 0f, ForceMode.Impulse);

        // Starts the truck's fade out after the impulse.
        pTruck.StartFade();
    }

    /// <summary>
    /// Obstacle collision handler.
    /// </summary>
    /// <param name="pPlayerTruck">P player.</param>
    /// <param name="pEntity">P entity.</param>
    protected void RoadEntityCollisionHandler(PlayerCollisionHandler pPlayerTruck, RoadEntity pEntity) {
        Debug.Log("RoadEntityCollisionHandler! " + pEntity.name);

        // After a win or loss starts, no entity collision has any effect, and the entity is not
        // hidden either.
        if (gameSession.result != GameSession.GameResult.IN_PROGRESS)
            return;

        // The entity is tested against each type in turn. For a rock the crash sound always plays,
        // but the effect, shake and damage need a vulnerable player.
        RockEntity rock = pEntity as RockEntity;
        if (rock != null) {

            soundCrashObstaclePool.PlayEffectAt(rock.transform.position);

            // Don't let the player die if in invulnerable mode
            if (currentPlayer != null && !currentPlayer.isInvulnerable) {
                obstacleEffectPool.PlayEffectAt(rock.transform.position);
                gameSession.mission.noDamageTaken = false;
                hud.sequenceDamageShake.Play();
                ChangeStamina(gameSession.OBSTACLE_DAMAGE);                
            }
        }

        SuperFlowerEntity superFlower = pEntity as SuperFlowerEntity;
        // taken keeps one flower from counting twice and is reset in Show. A super flower raises
        // stamina by 1, clamped to full, and counts as one flower.
        if (superFlower != null && !superFlower.taken) {
            superFlowerPickupEffectPool.PlayEffectAt(superFlower.transform.position);

            soundCrashSuperFlowerPool.PlayEffectAt(superFlower.transform.position);

            superFlower.taken = true;
            ChangeStamina(1f /* Full stamina for defeating the big bad boss */);
            gameSession.flowersTaken++;

            // For example with 40 flowers and a 0.75 percentage, the 30th pickup sets
            // pickupLimitReached.
            if (gameSession.flowersTaken >= gameSession.mission.flowersTotal * gameSession.PICKUP_STAR_LIMIT_PERCENTAGE) {
                gameSession.mission.pickupLimitReached = true;

            }
        }

        FlowerEntity flower = pEntity as FlowerEntity;
        if (flower != null && !flower.taken) {
            flowerPickupEffectPool.PlayEffectAt(flower.transform.position);

            //Audio
            this.GetAttribute<CalmefenSequenceEffectPool>(PICKUP_CHAIN_POOL + pickupsCounter).PlayEffectAt(flower.transform.position);
            UpdatePickupCounter();

            flower.taken = true;
            ChangeStamina(gameSession.FLOWER_HEAL);
            gameSession.flowersTaken++;


            if (gameSession.flowersTaken >= gameSession.mission.flowersTotal * gameSession.PICKUP_STAR_LIMIT_PERCENTAGE) {
                gameSession.mission.pickupLimitReached = true;
            }
        }

        // Hitting the goal turns off player collision, stops the music, starts the WINNING
        // countdown and retargets the traveller to the goal's rigidbody.
        if (pEntity as GoalEntity != null) {
            currentPlayer.SetCollision(false);

            MusicHandler.instance.Stop();

            soundWinPool.PlayEffectAt(pEntity.transform.position);

            // Let's see how long it takes to reach the finish line
            winningTimer = gameSession.WINNING_TIME;
            gameSession.result = GameSession.GameResult.WINNING;

            traveller.ChangeTarget(pEntity.rigidbody);
        }

        // Called for every entity that reaches this point, including rocks and already-taken
        // flowers; GoalEntity overrides Hide with an empty body, so the goal stays shown.
        pEntity.Hide();
    }

    public void OnShot() {
        // POACHER_DRAIN_PER_SHOT is negated here, so a positive constant drains stamina.
        ChangeStamina(- gameSession.POACHER_DRAIN_PER_SHOT);

        if (hud != null) {
            hud.sequenceDamageRumble.loop = false;
            hud.sequenceDamageRumble.SetPlaying(true);
        }
    }

    /// <summary>
    /// Boost
    /// </summary>
    public void Boost() {
        // Sets stamina directly, skipping ChangeStamina's clamp, state check and death handling;
        // Update then drains BOOST_COST over BOOST_DURATION.
        gameSession.stamina = gameSession.STAMINA_LEVEL_AFTER_BOOST;
        currentPlayer.Boost(gameSession.BOOST_DURATION);
    }

    public void Deactivate() {
        // FindObjectOfType returns one active object, so only the first active spawner of each
        // type is deactivated.
        ChunkSpawnerDifficulty chunkSpawnerDiff = GameObject.FindObjectOfType<ChunkSpawnerDifficulty>();
        if (chunkSpawnerDiff != null) {
            chunkSpawnerDiff.gameObject.SetActive(false);
        }

        ChunkSpawnerGraphic chunkSpawnerGraphic = GameObject.FindObjectOfType<ChunkSpawnerGraphic>();
        if (chunkSpawnerGraphic != null) {
            chunkSpawnerGraphic.gameObject.SetActive(false);
        }

        gameObject.SetActive(false);
    }

    public void Activate() {
        // Resources.FindObjectsOfTypeAll also returns inactive objects, which is how spawners
        // turned off by Deactivate are found again.
        ChunkSpawnerDifficulty[] chunkSpawnerDiffs = Resources.FindObjectsOfTypeAll<ChunkSpawnerDifficulty>();
        foreach (ChunkSpawnerDifficulty spawnerDiff in chunkSpawnerDiffs) {
            if (spawnerDiff != null) {
                spawnerDiff.gameObject.SetActive(true);
            }
        }

        ChunkSpawnerGraphic[] chunkSpawnerGraphics = Resources.FindObjectsOfTypeAll<ChunkSpawnerGraphic>();
        foreach (ChunkSpawnerGraphic spawnerGraphic in chunkSpawnerGraphics) {
            if (spawnerGraphic != null) {
                spawnerGraphic.gameObject.SetActive(true);
            }
        }

        gameObject.SetActive(true);
    }

    /// <summary>
    /// Removes the game elements. If we use multiples levels, remove any persistent objects here.
    /// </summary>
    public void Teardown() {
        // Tears down the player, destroys both spawners, tears down the poacher spawner and
        // managed pools, then destroys this object; Unity performs the Destroy calls at the end of
        // the frame.
        if (currentPlayer != null) {
            currentPlayer.Teardown();
        }
        
        ChunkSpawnerDifficulty chunkSpawnerDiff = GameObject.FindObjectOfType<ChunkSpawnerDifficulty>();
        if (chunkSpawnerDiff != null) {
            GameObject.Destroy(chunkSpawnerDiff.gameObject);
        }

        ChunkSpawnerGraphic chunkSpawnerGraphic = GameObject.FindObjectOfType<ChunkSpawnerGraphic>();
        if (chunkSpawnerGraphic != null) {
            GameObject.Destroy(chunkSpawnerGraphic.gameObject);
        }

        if (evilTruckSpawner != null) {
            evilTruckSpawner.Teardown();
        }

        foreach (IAttributePool pool in managedPools) {
            pool.Teardown();
        }

        GameObject.Destroy(gameObject);
    }

    #endregion

    private void UpdatePickupCounter() {
        // Pre-increments then wraps, so after index 6 the counter returns to 0.
        if (++pickupsCounter >= numberOfPickupsSounds) {
            pickupsCounter = 0;
        }
    }
}
