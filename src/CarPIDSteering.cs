/*
 * Steers a BoxCar toward the heading pForward with a PID on the signed yaw error in degrees,
 * scaled by 100. A second PID pushes the car by the gap between the scaled target velocity and its
 * forward velocity.
 */
using UnityEngine;

public class CarPIDSteering : MonoBehaviour
{
    public VectorPID steeringPID;
    public VectorPID throttlePID;
    internal float targetVelocity;

    public float velocityModifier = 1f;

    public void UpdateSteer(BoxCar pTarget, Vector3 pForward, float pTimeFrame)
    {
        float internalAngle = Mathf.Atan2(pForward.x, pForward.z)*Mathf.Rad2Deg;
        Vector3 forward = pTarget.transform.forward;
        float externalAngle = Mathf.Atan2(forward.x, forward.z)*Mathf.Rad2Deg;

        // Headings come from Atan2(x, z) in the XZ plane, and DeltaAngle keeps the error within
        // -180..180.
        float steeringAngle = Mathf.DeltaAngle(externalAngle, internalAngle);
        pTarget.Steer(steeringPID.Update(steeringAngle, pTimeFrame)*100);

        float velocityDiff = targetVelocity*velocityModifier - pTarget.forwardVelocity;
        pTarget.PushForward(throttlePID.Update(velocityDiff, pTimeFrame));
    }
}
