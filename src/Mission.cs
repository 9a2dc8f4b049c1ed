/*
 * Mission data asset with spawn and poacher settings, the character to play, and two star flags,
 * each tracked for the current run and as a best. SetStarBest folds the run flags into the best
 * flags, and Load and Save move only the best flags to and from JSON.
 */
using UnityEngine;
using Hello.Validation;

public class Mission : GameAttribute
{
    [System.NonSerialized]
    public int levelIndex = -1;

    public int flowersTotal = 50;

    public string chunkThemeSceneName;
    public string chunkDifficultySceneName;



    public int maxSimultaneousEvilPoachers = 2;
    public int evilPoacherHp = 3;
    public float minDurationToFirstEvilPoacher = 10f;
    public float spawnEvilPoacherInterval = 10f;
    
    public GoalEntity goal;

    [HideInInspector]
    public GameObject characterPrefab;

    [HideInInspector]
    public GameAnimal gameAnimal;

    public bool noDamageTaken;
    public bool noDamageTakenBest;
    
    public bool pickupLimitReached;
    public bool pickupLimitReachedBest;

    public enum GameAnimal
    {
        RHINO,
        ELEPHANT
    }

    public void SetCharacter(GameObject pCharacter)
    {
        this.characterPrefab = pCharacter;
    }

    public void SetStarBest()
    {
        // Because of the OR, a best flag that is set is never cleared by a later run.
        this.noDamageTakenBest = this.noDamageTakenBest || this.noDamageTaken;
        this.pickupLimitReachedBest = this.pickupLimitReachedBest || this.pickupLimitReached;
    }

    public void Load(JohJSON.JSONNode pNode)
    {
        // The JSON keys differ from the field names: extraMile holds noDamageTakenBest, and
        // noCargoDamage holds pickupLimitReachedBest.
        this.noDamageTakenBest = pNode["extraMile"].asBool;
        this.pickupLimitReachedBest = pNode["noCargoDamage"].asBool;
    }

    public void Save(JohJSON.JSONNode pNode)
    {
        pNode["extraMile"].asBool = this.noDamageTakenBest;
        pNode["noCargoDamage"].asBool = this.pickupLimitReachedBest;
    }

    public override void OnValidateAttribute(ValidationResultHandler pResultHandler)
    {
        
    }
}
