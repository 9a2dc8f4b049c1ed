using Hello.Validation;
using System;
using UnityEngine;

/// <summary>
/// Obstacle spawner.
/// </summary>
public class ObstacleSpawner : ValidatableMonoBehaviour {

    #region Constants

    /// <summary>
    /// FLOWER_KEY
    /// </summary>
    private const string FLOWER_KEY = "Flower";
    
    /// <summary>
    /// SUPER_FLOWER_KEY
    /// </summary>
    private const string SUPER_FLOWER_KEY = "SuperFlower";

    /// <summary>
    /// OBSTACLE_LEVEL_1_KEY
    /// </summary>
    private const string OBSTACLE_LEVEL_1_KEY = "Obstacle1";

    /// <summary>
    /// OBSTACLE_LEVEL_2_KEY
    /// </summary>
    private const string OBSTACLE_LEVEL_2_KEY = "Obstacle2";

    /// <summary>
    /// OBSTACLE_LEVEL_3_KEY
    /// </summary>
    private const string OBSTACLE_LEVEL_3_KEY = "Obstacle3";
    
    /// <summary>
    /// OBSTACLE_LEVEL_4_KEY
    /// </summary>
    private const string OBSTACLE_LEVEL_4_KEY = "Obstacle4";

    /// <summary>
    /// OBSTACLE_LEVEL_5_KEY
    /// </summary>
    private const string OBSTACLE_LEVEL_5_KEY = "Obstacle5";

    #endregion

    #region Variables

    /// <summary>
    /// Traveled distance
    /// </summary>
    public float distancePrevious;

    public Vector3 startPosition;

    #endregion


    #region Inspector variables

    /// <summary>
    /// The possible obstacles.
    /// </summary>
    [SerializeField] private string[] possibleObstacles;

    #endregion

    #region Private variables

    private HelloPooledPrefab chosenPooledPrefab;
    
    #endregion

    #region Validation

    /// <summary>
    /// On validate component
    /// </summary>
    protected override void OnValidateComponent(Hello.Validation.ValidationResultHandler pResultHandler) {

        // We'll setup the position when we spawn
        startPosition = transform.localPosition;

        foreach (string obsKey in possibleObstacles) {
            // Entries equal to "Obstacle" are not checked against the pool. Every other listed key
            // must be spawnable.
            if (obsKey != "Obstacle") {
                ValidateKey(obsKey, pResultHandler);
            }
        }

        // These keys must be spawnable even when possibleObstacles does not list them.
        ValidateKey(FLOWER_KEY, pResultHandler);
        ValidateKey(OBSTACLE_LEVEL_1_KEY, pResultHandler);
        ValidateKey(OBSTACLE_LEVEL_2_KEY, pResultHandler);
        ValidateKey(OBSTACLE_LEVEL_3_KEY, pResultHandler);
        ValidateKey(OBSTACLE_LEVEL_4_KEY, pResultHandler);
        ValidateKey(OBSTACLE_LEVEL_5_KEY, pResultHandler);
	}

    /// <summary>
    /// Validates the pool key
    /// </summary>
    /// <param name="pKey">Key.</param>
    /// <param name="pResultHandler">P result handler.</param>
    private void ValidateKey(string pKey, ValidationResultHandler pResultHandler) {
        if (!HelloPool.CanSpawn(pKey)) {
            pResultHandler(new ValidationResult { message = "pool does not contain: " + pKey, source = this });
        }
    }
    #endregion

    #region Public methods

    public void Show(UDAppSession pSession, GameSession pGameSession) {
        // Restores the local position captured during validation, so every show starts from the
        // same spot.
        this.transform.localPosition = startPosition;
        
        // Get a random obstacle from the given list
        string randomObstacle = possibleObstacles[UnityEngine.Random.Range(0, possibleObstacles.Length)];

        GameObject obs = HelloPool.Get(randomObstacle);
        if (obs == null) {
            Debug.LogWarning("Got nothing from pool");
            return;
        }
        
        // The pooled wrapper is kept, not the entity, because Hide returns the wrapper to its
        // pool.
        chosenPooledPrefab = obs.GetComponent<HelloPooledPrefab>();
        if (chosenPooledPrefab == null) {
            Debug.LogError("Got wrong thing from pool!");
            return;
        }
        // The object is parented here with its local pose zeroed, so a reused object lands on this
        // spawn point whatever its previous placement.
        chosenPooledPrefab.transform.parent = transform;
        chosenPooledPrefab.transform.localPosition = Vector3.zero;
        chosenPooledPrefab.transform.localEulerAngles = Vector3.zero;
        
        // Get the entity inside the pooled prefab
        RoadEntity entity = chosenPooledPrefab.GetComponentInChildren<RoadEntity>();
        if (entity == null) {
            Debug.LogError("No RoadEntity on pooledPrefab: " + chosenPooledPrefab.transform.FullName());
            return;
        }

        // Both flower kinds keep their authored orientation. Every other key gets a random yaw
        // between 0 and 360 degrees.
        if (randomObstacle == FLOWER_KEY || randomObstacle == SUPER_FLOWER_KEY) {

            // Don't rotate
            entity.Show(pSession, pGameSession);

        } else {

            // Rotate
            float randomRotateY = UnityEngine.Random.Range(0f, 360f);
            entity.ShowAndRotate(pSession, pGameSession, Quaternion.Euler(0f, randomRotateY, 0f));

        }
    }

    /// <summary>
    /// Hide the chosen obstacle by returning it to its pool.
    /// </summary>
    public void Hide() {        
        // Clearing the reference makes a second Hide do nothing instead of returning the same
        // object again.
        if (chosenPooledPrefab != null) {
            chosenPooledPrefab.ReturnToPool();
            chosenPooledPrefab = null;
        }
    }

    /// <summary>
    /// Draws the spawn point's editor representation
    /// </summary>
    private void OnDrawGizmos() {

        // One gizmo is drawn per listed key at the same point. Only FLOWER_KEY gets the sphere;
        // every other key, including SUPER_FLOWER_KEY, gets the cube.
        foreach (string obsKey in possibleObstacles) {

            if (obsKey == FLOWER_KEY) {
                // Draw red circle
                Gizmos.color = Color.red;                
                Gizmos.DrawSphere(transform.position, 1.5f);
            } else {
                // Draw a cube for the obstacle's spawn point.
                Gizmos.color = Color.white;
                Gizmos.DrawCube(transform.position, Vector3.one * 6);
            }
        }
    }

    #endregion
}
