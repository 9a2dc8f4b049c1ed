/*
 * Asset holding the tunable gameplay numbers that GameSession copies into its own fields when it
 * is constructed.
 */
using UnityEngine;

public class GameDesignSettings : ScriptableObject
{
    /// <summary>
    /// These initial values are defaults only; values saved in the asset replace them when it is
    /// loaded.
    /// </summary>
    public float STAMINA_LEVEL_START = 0.5f;
    public float STAMINA_LEVEL_AFTER_BOOST = 0.5f;

    public float SHOW_BOOST_BUTTON_LIMIT = 0.9f;
    public float HIDE_BOOST_BUTTON_LIMIT = 0.8f;

    public float BOOST_SHOW_BLINK_TIME = 0.25f;
    public float BOOST_HIDE_BLINK_TIME = 0.15f;
    public int BOOST_NUMBER_OF_BLINKS = 3;

    public float LOSING_TIME = 0.875f;
    public float WINNING_TIME = 1.75f;

    public float SPEED_RUNNING = 50f;

    /// <summary>
    /// Signs differ by field: damage and per-second loss default below zero, while heal and
    /// per-shot drain default above zero.
    /// </summary>
    public float OBSTACLE_DAMAGE = -0.2f;
    public float POACHER_CAR_DAMAGE = -0.2f;
    public float POACHER_DRAIN_PER_SHOT = 0.1f;

    public float FLOWER_HEAL = 0.1f;
    public float STAMINA_LOSS_PER_SECOND = -0.02f;

    public float BOOST_DURATION = 3f;
    public float BOOST_COST = 0.1f;
    public float BOOST_SPEED_MODIFIER = 2f;

    public float PICKUP_STAR_LIMIT_PERCENTAGE = 0.7f;
}
