/*
 * Holds per-run game state plus a copy of the tunable settings. The constructor loads the
 * GameDesignSettings asset, overwrites the field defaults with its values, and then sets stamina
 * to the start level. If the asset is missing, an error is logged, the defaults stay, and stamina
 * stays at zero.
 */
using UnityEngine;

public class GameSession {
    //Cheats
    public const bool CHEAT_MODE_ALL_LEVELS_COMPLETE = false;

    private const string SETTINGS_DB_PATH = "Game Settings";
    //NON TWEAKABLE

    public GameResult result = GameResult.IN_PROGRESS;
    
    /// <summary>
    /// Assigned by callers; ChunkDifficultyDependency reads its chunk difficulty scene name.
    /// </summary>
    public Mission mission;
    
    public float stamina;
    public int flowersTaken = 0;
    public int flowersSpawned = 0;
    public bool goalSpawned = false;

    //Tweakable

    public float
        STAMINA_LEVEL_START = 0.5f,
        STAMINA_LEVEL_AFTER_BOOST = 0.5f,

        SHOW_BOOST_BUTTON_LIMIT = 0.9f,
        HIDE_BOOST_BUTTON_LIMIT = 0.8f,

        BOOST_SHOW_BLINK_TIME = 0.25f,
        BOOST_HIDE_BLINK_TIME = 0.15f;

    public int BOOST_NUMBER_OF_BLINKS = 3;

    public float
        LOSING_TIME = 0.875f,
        WINNING_TIME = 1.75f,

        SPEED_RUNNING = 50f,

        OBSTACLE_DAMAGE = -0.2f,
        POACHER_CAR_DAMAGE = -0.2f,
        POACHER_DRAIN_PER_SHOT = 0.1f,

        FLOWER_HEAL = 0.1f,
        STAMINA_LOSS_PER_SECOND = -0.02f,

        BOOST_DURATION = 3f,
        BOOST_COST = 0.1f,
        BOOST_SPEED_MODIFIER = 2.0f;

    /// <summary>
    /// This default of 0.9 differs from the asset class's 0.7, so the value in use depends on
    /// whether the asset loads.
    /// </summary>
    public float PICKUP_STAR_LIMIT_PERCENTAGE = 0.9f;  


    private GameDesignSettings settings;

    public GameSession()
    {
        LoadSettingsFromDatabase();
    }

    public void LoadSettingsFromDatabase()
    {
        // Resources.Load with a type argument returns null when no asset of that type is at the
        // path, which leads to the error branch.
        settings = Resources.Load(SETTINGS_DB_PATH, typeof(GameDesignSettings)) as GameDesignSettings;

        if (settings == null)
            Debug.LogError("Cannot find game settings at Resources/\"" + SETTINGS_DB_PATH + "\"");
        else
        {
            STAMINA_LEVEL_START = settings.STAMINA_LEVEL_START;
            STAMINA_LEVEL_AFTER_BOOST = settings.STAMINA_LEVEL_AFTER_BOOST;

            SHOW_BOOST_BUTTON_LIMIT = settings.SHOW_BOOST_BUTTON_LIMIT;
            HIDE_BOOST_BUTTON_LIMIT = settings.HIDE_BOOST_BUTTON_LIMIT;

            BOOST_SHOW_BLINK_TIME = settings.BOOST_SHOW_BLINK_TIME;
            BOOST_HIDE_BLINK_TIME = settings.BOOST_HIDE_BLINK_TIME;
            BOOST_NUMBER_OF_BLINKS = settings.BOOST_NUMBER_OF_BLINKS;

            LOSING_TIME = settings.LOSING_TIME;
            WINNING_TIME = settings.WINNING_TIME;

            SPEED_RUNNING = settings.SPEED_RUNNING;

            OBSTACLE_DAMAGE = settings.OBSTACLE_DAMAGE;
            POACHER_CAR_DAMAGE = settings.POACHER_CAR_DAMAGE;
            POACHER_DRAIN_PER_SHOT = settings.POACHER_DRAIN_PER_SHOT;


            FLOWER_HEAL = settings.FLOWER_HEAL;

            STAMINA_LOSS_PER_SECOND = settings.STAMINA_LOSS_PER_SECOND;

            BOOST_DURATION = settings.BOOST_DURATION;
            BOOST_COST = settings.BOOST_COST;
            BOOST_SPEED_MODIFIER = settings.BOOST_SPEED_MODIFIER;

            PICKUP_STAR_LIMIT_PERCENTAGE = settings.PICKUP_STAR_LIMIT_PERCENTAGE;

            // Stamina is reset here, so calling this again mid-run also refills stamina to the
            // start level.
            stamina = STAMINA_LEVEL_START;
            Debug.Log("SAVED GAME SETTINGS");
        }
    }

    


    public enum GameResult
    {
        IN_PROGRESS,
        LOSING,
        LOST,
        WINNING,
        WON
    }
}
