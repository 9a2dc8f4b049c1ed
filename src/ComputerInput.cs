/*
 * AI driver that chases the player with its own CarController. Throttle comes from a PID on how
 * far the player is ahead along this car's forward axis. Steering comes from a PID on the signed
 * angle to a point 8 units beside the player, clamped to maxTurnDegrees, and both are sent every
 * physics step.
 */
using UnityEngine;

public class ComputerInput : MonoBehaviour
{
    public VectorPID throttlePID;
    public VectorPID steerPID;

    public float forwardSpeed;

    public float mineDropPos = .2f;

    public CarController player;
    public CarController self;

    public float maxTurnDegrees = 20;


    void Awake()
    {
        self = GetComponent<CarController>();
    }

    float GetThrottle()
    {
        Plane plane = new Plane(transform.forward, self.transform.position);
        // The distance is positive when the player is in front, and the clamp to [0,1] means the
        // throttle never goes negative.
        return Mathf.Clamp01(throttlePID.Update(plane.GetDistanceToPoint(player.transform.position), Time.deltaTime));
    }

    float GetSteering()
    {
        Plane plane = new Plane(transform.right, self.transform.position);

        // side is -1 when the player is on this car's right, and the aim point is shifted 8 units
        // along the player's right axis by that sign.
        float side = plane.GetSide(player.transform.position) ? -1 : 1;
        Vector3 aheadInSameLane = player.transform.position + player.transform.right*side*8;
        float sideAheadTarget = plane.GetSide(aheadInSameLane) ? 1 : -1;

        Debug.DrawRay(aheadInSameLane, Vector3.up*4, Color.red);

        Vector3 internalAimAt = (aheadInSameLane-transform.position).normalized;
        Debug.DrawRay(transform.position, internalAimAt*10, Color.yellow);

        // Vector3.Angle is unsigned, so the sign comes from which side of this car the aim point
        // lies on.
        float degress = Vector3.Angle(transform.forward, internalAimAt)*sideAheadTarget;
        return Mathf.Clamp(steerPID.Update(degress, Time.deltaTime), -maxTurnDegrees, maxTurnDegrees);
    }

    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime equals the fixed step, so both PIDs advance at the
        // physics rate.
        self.steer = GetSteering();
        self.Accelerate(GetThrottle());
    }

}
