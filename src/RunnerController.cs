/*
 * Moves a runner along a path. Each frame it advances an accumulated point along the
 * ChunkTraveller's forward vector and offsets it sideways by a lateral position that eases toward
 * a target set by ChangeLane. ChangeLane has to be called on every frame that steering input is
 * held, because the input flag is cleared at the end of each strafe update.
 */
using UnityEngine;

public class RunnerController : MonoBehaviour
{
    public float minX;
    public float maxX;

    [SerializeField]
    private float maxStrafeSpeed = 5f;

    [SerializeField]
    private float strafeAcceleration = 10f;

    private float targetPosition;
    private float currentStrafeSpeed;

    [SerializeField]
    private float runSpeed;
    public float position;

    /// <summary>
    /// Accumulated point on the path; it starts 20 units forward and grows by each frame's forward
    /// step.
    /// </summary>
    Vector3 totalMoveAlongSpline = Vector3.forward * 20;

    ChunkTraveller traveller;
    Transform body;

    private bool gettingStrafeInput;

    public void Awake()
    {
        body = transform.Find("Body");
        traveller = transform.parent.GetComponentInChildren<ChunkTraveller>();
    }

    public void ChangeLane(float pHowMuch)
    {
        // The target is only one frame of input ahead, clamped to minX..maxX; for example position
        // 2, pHowMuch 10 and a 0.02 s frame give a target of 2.2.
        targetPosition = Mathf.Clamp(position + pHowMuch * Time.deltaTime, minX, maxX);
        gettingStrafeInput = true;
    }

    private void UpdateStrafeSpeed()
    {
        var diff = targetPosition - position;

        // Speed grows in proportion to the remaining distance: diff 1, acceleration 10 and a 0.02
        // s frame add 0.2, which is then added to position directly.
        currentStrafeSpeed += diff * strafeAcceleration * Time.deltaTime;

        if (currentStrafeSpeed > maxStrafeSpeed)
        {
            currentStrafeSpeed = maxStrafeSpeed;
        }
        else if (currentStrafeSpeed < -maxStrafeSpeed)
        {
            currentStrafeSpeed = -maxStrafeSpeed;
        }

        var speed = currentStrafeSpeed;

        // If this frame's step would carry position past the target, the signs differ and the
        // overshoot cases below take over.
        var nextStepDiff = diff - currentStrafeSpeed;

        if (Mathf.Sign(diff) != Mathf.Sign(nextStepDiff))
        {
            if (targetPosition <= minX || targetPosition >= maxX)
            {               
                // we are overshooting the border, so we should move the car to the border, instead of stopping it outside.

                currentStrafeSpeed = 0;
                speed = diff;
            }
            else if (!gettingStrafeInput)
            {
                // With no input, speed is cut to half the remaining distance, so position
                // converges on the target instead of swinging past it.
                currentStrafeSpeed = diff * 0.5f;
                speed = currentStrafeSpeed;
            }
        }

        position += speed;

        gettingStrafeInput = false; //reset for next frame
    }
    
    public void Accelerate(float pAmt)
    {
    }

    public void Update()
    {	
        UpdateStrafeSpeed();

        var newForwardVector = traveller.carForwardVector.normalized;
        var moveForward = newForwardVector * runSpeed * Time.deltaTime;

        //Do movement at once, not twice. (this is better)
        totalMoveAlongSpline += moveForward;

        var right = Vector3.Cross(Vector3.up, newForwardVector).normalized;

        // Right is the horizontal perpendicular of forward (up × forward), so position is the
        // signed sideways offset from the path line.
        var newPosition = totalMoveAlongSpline + right * position;

        // The body is turned to face along the path from the position before this frame's move.
        body.LookAt(transform.position + newForwardVector);
        transform.position = newPosition;
    }
}
