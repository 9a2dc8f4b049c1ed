/*
 * Simulates a four-wheeled car on a Rigidbody with raycast suspension. Each physics step, a
 * downward ray per wheel finds terrain, snaps the wheel to the contact point and records the
 * ground tangents, normal, point velocity and spring force. A second pass adds engine, spring,
 * damping and lateral grip forces for each grounded wheel, applied at its contact point.
 * Accelerate accumulates throttle between steps, and FixedUpdate clears it after every step, so
 * callers must resend it each physics step. Steering adds yaw torque directly, and the remaining
 * methods compute brake forces or draw predicted motion and braking paths for debugging.
 */
using UnityEngine;

public class CarController : MonoBehaviour
{
    /// <summary>
    /// Per-wheel state: the FixedUpdate raycast rewrites the contact fields each step, while
    /// throttle is accumulated between steps and then zeroed.
    /// </summary>
    [System.Serializable]
    public class Wheel
    {
        public Transform transform;
        public float suspensionForce;
        public float throttle;
        public float brake;

        public bool isTouchingGround;
        public Vector3 basePosition = Vector3.zero;
        public Vector3 maxPosition = Vector3.zero;
        public Vector3 hitTangentForward = Vector3.forward;
        public Vector3 hitTangentRight = Vector3.right;
        public Vector3 hitNormal = Vector3.up;
        public Vector3 velocityAtPoint = Vector3.zero;

        /// <summary>
        /// Halfway between the rest position and the fully dropped position; with groundClearance
        /// .25 it sits .125 below basePosition.
        /// </summary>
        public Vector3 midPosition
        {
            get
            {
                return Vector3.Lerp(basePosition, maxPosition, .5f);
            }
        }

        public Vector3 currentPos
        {
            get
            {
                return transform.localPosition;
            }
        }

        public float speed
        {
            get
            {
                // Forward-tangent component of the point velocity multiplied by 3.6 (3600/1000),
                // so 10 units per second reads as 36. CalculateMaxPowerOut compares this value
                // against engineTopSpeed.
                return Vector3.Dot(hitTangentForward, velocityAtPoint) / 1000 * 60 * 60;
            }
        }
    }

    public AnimationCurve engineOutputProfile;
    public float engineMaxPower = 5;
    public float engineTopSpeed = 100;

    public AnimationCurve wheelFrictionCurve;
    public float maxWheelFrictionForce = 15;

    public float groundClearance = .25f;
    public float width = 1;
    public float length = 2;
    public float maxSuspensionForce = .3f;
    public float suspensionDamping = 1;
    public AnimationCurve suspensionCurve;

    /// <summary>
    /// Order matters: entries 0 and 1 are the front wheels used by the steer setter, and Accelerate
    /// expects exactly four entries.
    /// </summary>
    [SerializeField] Wheel[] wheels;
    int suspensionRaycastLayer;

    public bool overrideCenterOfMass = false;
    public Vector3 centerOfMass = Vector3.zero;

    public float stoptimemmm = 2.5f;
    public float brakeConstant = .8f;

    void Awake()
    {
        // Bit mask for the Terrain layer, so the suspension rays hit nothing else.
        suspensionRaycastLayer = 1 << LayerMask.NameToLayer("Terrain");
        SetupWheels();
    }

    void SetupWheels()
    {
        // Each wheel rests at a chassis corner (plus or minus width/2 and length/2 in local space)
        // and may drop groundClearance below it. The child transforms are looked up by path under
        // Wheels, in the order FL, FR, BL, BR.
        wheels = new Wheel[] {
            new Wheel(){ transform = transform.Find("Wheels/FL"), basePosition = flWheelPosition, maxPosition = flWheelPosition-Vector3.up*groundClearance },
            new Wheel(){ transform = transform.Find("Wheels/FR"), basePosition = frWheelPosition, maxPosition = frWheelPosition-Vector3.up*groundClearance },
            new Wheel(){ transform = transform.Find("Wheels/BL"), basePosition = blWheelPosition, maxPosition = blWheelPosition-Vector3.up*groundClearance },
            new Wheel(){ transform = transform.Find("Wheels/BR"), basePosition = brWheelPosition, maxPosition = brWheelPosition-Vector3.up*groundClearance }
        };
    }

    Vector3 front
    {
        get
        {
            return Vector3.forward*length*.5f;
        }
    }

    Vector3 frontGlobal
    {
        get
        {
            return transform.TransformPoint(front);
        }
    }

    Vector3 back
    {
        get
        {
            return Vector3.forward*length*-.5f;
        }
    }

    Vector3 backGlobal
    {
        get
        {
            return transform.TransformPoint(back);
        }
    }

    Vector3 flWheelPosition
    {
        get
        {
            return front + Vector3.right*width*-.5f;
        }
    }

    Vector3 frWheelPosition
    {
        get
        {
            return front + Vector3.right*width*.5f;
        }
    }

    Vector3 blWheelPosition
    {
        get
        {
            return back + Vector3.right*width*-.5f;
        }
    }

    Vector3 brWheelPosition
    {
        get
        {
            return back + Vector3.right*width*.5f;
        }
    }

    void FixedUpdate()
    {
        SetCenterOfMass();

        if(wheels == null)
            SetupWheels();

        int wheelsTouchingGround = 0;
        // This first pass only gathers contact data; forces are added in the second loop.
        foreach (Wheel wheel in wheels)
        {
            // The ray starts 3.3 units above the rest position and reaches groundClearance below
            // it, so terrain slightly above the wheel is still caught.
            Ray downRay = new Ray(transform.TransformPoint(wheel.basePosition + Vector3.up*3.3f), transform.up*-1);
            wheel.isTouchingGround = false;

            RaycastHit hit;
            if(Physics.Raycast(downRay, out hit, groundClearance + 3.3f, suspensionRaycastLayer))
            {
                wheel.isTouchingGround = true;
                // Moving the wheel to the contact point means currentPos later yields the point
                // where the forces are applied.
                wheel.transform.position = hit.point;
                // The forward tangent lies on the ground, perpendicular to the wheel's right axis;
                // the right tangent then completes a frame with the normal.
                wheel.hitTangentForward = Vector3.Cross(wheel.transform.right, hit.normal);
                wheel.hitTangentRight = Vector3.Cross(hit.normal, wheel.hitTangentForward);
                wheel.hitNormal = hit.normal;

                wheel.velocityAtPoint = rigidbody.GetPointVelocity(wheel.transform.position);

                // Subtracting the 3.3 offset gives how far below the rest position the ground is,
                // from -3.3 up to groundClearance; GetSuspensionForce clamps this range.
                wheel.suspensionForce = GetSuspensionForce(hit.distance-3.3f, groundClearance);
                ++wheelsTouchingGround;
            }
        }

            // In the second pass, wheels in the air contribute no force but still have their
            // throttle and brake cleared.
            foreach (Wheel wheel in wheels)
            {
                Vector3 force = Vector3.zero;
                Vector3 applyPoint = transform.TransformPoint(wheel.currentPos);

                if(wheel.isTouchingGround)
                {
                    force += CalculateEngineForce(wheel, wheel.throttle);
                    force += transform.up*wheel.suspensionForce;
                    force += CalculateSuspensionDampingForce(wheel, applyPoint);
                    force += CaluclateAntiSlideForce(wheel);
                }

                // If any component is NaN, this wheel's force is skipped instead of being handed
                // to the physics engine.
                if(!float.IsNaN(force.x) && !float.IsNaN(force.y) && !float.IsNaN(force.z))
                    rigidbody.AddForceAtPosition(force, applyPoint, ForceMode.Force);

                // Inputs last one physics step, so Accelerate must be called again before the next
                // FixedUpdate for the engine to keep pulling.
                wheel.brake = 0f;
                wheel.throttle = 0;
            }
    }

    void OnGUI()
    {
    }

    /// <summary>
    /// Returns true as soon as any wheel reported ground contact in the last FixedUpdate.
    /// </summary>
    bool isWheelTouchingGround()
    {

        foreach (Wheel wheel in wheels)
        {
            if(wheel.isTouchingGround)
                return true;
        }
        return false;
    }

    float _steer;

    public float steer
    {
        get
        {
            return _steer;
        }

        set
        {
            _steer = value;
            // Setting steer adds yaw torque immediately rather than turning the wheels: two calls
            // of value*2 give a torque of 4*value about local Y.
            SteerChassi(wheels[0], value);
            SteerChassi(wheels[1], value);
        }
    }

    void SteerChassi(Wheel pWheel, float pAmt)
    {
        // Steering is ignored while time is scaled (paused or slowed) and for NaN input.
        if(Time.timeScale != 1 || float.IsNaN(pAmt))
            return;
        rigidbody.AddRelativeTorque(new Vector3(0, pAmt*2, 0));
    }

    void SteerWheel(Wheel pWheel, float pDegrees)
    {
    if(Time.timeScale != 1 || float.IsNaN(pDegrees))
        return;
        // The FixedUpdate tangents are built from the wheel's right axis, so yawing the wheel
        // turns both the drive and the grip directions.
        pWheel.transform.localEulerAngles = Vector3.up*pDegrees;
    }

    /// <summary>
    /// Applies a force against the forward velocity at the centre of mass;
    /// CalculateSimpleBrakePower sets its size.
    /// </summary>
    public void Brake(float pBrakePower)
    {
        rigidbody.AddForce(CalculateSimpleBrakePower(pBrakePower));
    }

    /// <summary>
    /// Per-wheel variant: the division by fixedDeltaTime and the later multiplication cancel,
    /// leaving minus the forward speed at the contact times mass times pBrakePower.
    /// </summary>
    Vector3 CalculateBrakePower(Wheel wheel, float pBrakePower)
    {
        Vector3 wheelVelocity = rigidbody.GetPointVelocity(wheel.transform.position)/Time.fixedDeltaTime;
        Vector3 projVelOnWheel = Vector3.Dot(wheel.hitTangentForward, wheelVelocity) * wheel.hitTangentForward;
        Vector3 velocityDown = -projVelOnWheel * rigidbody.mass * pBrakePower;
        return velocityDown*Time.fixedDeltaTime;
    }

    /// <summary>
    /// Removes pScale*fixedDeltaTime of the velocity component along pDirection at the wheel, as an
    /// instant velocity change.
    /// </summary>
    void CapVelocity(Wheel wheel, Vector3 pDirection, float pScale)
    {
        Vector3 wheelVelocity = rigidbody.GetPointVelocity(wheel.transform.position);
        Vector3 projVelOnWheel = pDirection * Vector3.Dot(pDirection, wheelVelocity) *pScale;

        rigidbody.AddForceAtPosition(-projVelOnWheel*Time.fixedDeltaTime, wheel.transform.position, ForceMode.VelocityChange);
    }

    /// <summary>
    /// Lateral grip turns the sideways velocity at the contact into an opposing, mass-scaled force,
    /// then shapes it with the friction curve. The /fixedDeltaTime and *fixedDeltaTime cancel, so a
    /// curve value of 1 gives lateral speed times mass.
    /// </summary>
    Vector3 CaluclateAntiSlideForce(Wheel wheel)
    {
        Vector3 wheelVelocity = rigidbody.GetPointVelocity(wheel.transform.position)/Time.fixedDeltaTime;
        Vector3 projVelOnWheel = wheel.hitTangentRight * Vector3.Dot(wheel.hitTangentRight, wheelVelocity);
        
        Vector3 s = -projVelOnWheel*rigidbody.mass;
        return GetTyreRubberResistanceCurve(s.magnitude) * s.normalized * Time.fixedDeltaTime;
    }

    /// <summary>
    /// Scales the magnitude by the friction curve, sampled at its fraction of
    /// maxWheelFrictionForce; anything beyond that cap samples the curve at 1. Example: with a cap
    /// of 15, pF 7.5 gives curve(.5)*7.5.
    /// </summary>
    float GetTyreRubberResistanceCurve(float pF)
    {
        return wheelFrictionCurve.Evaluate(Mathf.Clamp01(pF/maxWheelFrictionForce))*pF;
    }

    /// <summary>
    /// Splits the input evenly over the four wheels. Accelerate(1) adds .25 to each, so four calls
    /// in one step reach full throttle.
    /// </summary>
    public void Accelerate(float pAmt)
    {
        AccelerateWheel(wheels[0], pAmt/4f);
        AccelerateWheel(wheels[1], pAmt/4f);
        AccelerateWheel(wheels[2], pAmt/4f);
        AccelerateWheel(wheels[3], pAmt/4f);
    }

    void AccelerateWheel(Wheel pWheel, float pThrottle)
    {
        pWheel.throttle += pThrottle;
        // Throttle stays in [0,1]; negative input can only lower an accumulated value and never
        // drives the car backward.
        pWheel.throttle = Mathf.Clamp01(pWheel.throttle);
    }

    /// <summary>
    /// Spring force from ground distance: a distance of 0, or ground above the rest point, samples
    /// the curve at 1, and pMaxDistance or more samples 0. Example: .125 of .25 gives
    /// curve(.5)*maxSuspensionForce.
    /// </summary>
    float GetSuspensionForce(float pDistance, float pMaxDistance)
    {
        float normalizedDistance = Mathf.Clamp01(1-pDistance/pMaxDistance);
        return suspensionCurve.Evaluate(normalizedDistance)*maxSuspensionForce;
    }

    void SetCenterOfMass()
    {
        // Writes only when the override is enabled and the value differs; otherwise the Rigidbody
        // keeps its own centre of mass.
        if(overrideCenterOfMass && centerOfMass != rigidbody.centerOfMass)
            rigidbody.centerOfMass = centerOfMass;
    }

    /// <summary>
    /// Drive force along the ground's forward tangent: the peak power for the wheel's current speed
    /// times its accumulated throttle.
    /// </summary>
    Vector3 CalculateEngineForce(Wheel wheel, float pThrottle)
    {
        float force = CalculateMaxPowerOut(wheel.speed);

        Vector3 tangentForward = wheel.hitTangentForward;
        Vector3 v = tangentForward*force*wheel.throttle;

        return v;
    }

    internal float CalculateMaxPowerOut(float pSpeed)
    {
        // Samples the engine curve at speed as a fraction of engineTopSpeed. The clamp makes
        // reversing sample 0 and anything over top speed sample 1; for example, 50 of 100 gives
        // curve(.5)*engineMaxPower.
        return engineOutputProfile.Evaluate(Mathf.Clamp01(pSpeed/engineTopSpeed))*engineMaxPower;
    }

    /// <summary>
    /// Viscous damper: opposes the contact point's velocity along the wheel's up axis in proportion
    /// to suspensionDamping, and the magenta ray shows that speed.
    /// </summary>
    Vector3 CalculateSuspensionDampingForce(Wheel wheel, Vector3 forceApplyPoint)
    {
        float speed = Vector3.Dot(wheel.transform.up, wheel.velocityAtPoint);
        Debug.DrawRay(forceApplyPoint, wheel.transform.up*speed, Color.magenta);
        Vector3 force = wheel.transform.up*-speed*suspensionDamping;
        return force;
    }

    /// <summary>
    /// Keeps pAmt of the vector's component along each listed axis: 1 leaves it unchanged and 0
    /// removes it. Axes are processed in order and taken as unit length.
    /// </summary>
    Vector3 ScaleAxises(Vector3 pSource, float pAmt, params Vector3[] axises)
    {
        foreach(Vector3 axis in axises)
        {
            pSource -= axis*Vector3.Dot(axis, pSource)*(1f-pAmt);
        }
        return pSource;
    }

    /// <summary>
    /// In the editor, or while wheels is null, rebuilds the wheels and snaps them to their rest
    /// positions for previewing. The world centre of mass is marked in every case.
    /// </summary>
    void OnDrawGizmos()
    {
        if(!Application.isPlaying || wheels == null)
        {
            SetupWheels();
            foreach (Wheel wheel in wheels)
            {
                wheel.transform.localPosition = wheel.basePosition;
                wheel.transform.localRotation = Quaternion.identity;
            }

            SetCenterOfMass();
        }
        Gizmos.DrawWireSphere(rigidbody.worldCenterOfMass, 1);
    }

    /// <summary>
    /// Draws the constant-acceleration path from the current position and velocity, sampled 100
    /// times per second over pDuration, with a sphere at the last sample.
    /// </summary>
    void DrawTrajectory(Vector3 pAcceleration, float pDuration, Color pColor)
    {
        float resolution = 100f;
        int iterationCount = Mathf.FloorToInt(pDuration*resolution);
        for (int i = 1; i < iterationCount; ++i)
        {
            Vector3 prev = Trajectory(transform.position, rigidbody.velocity, pAcceleration, (i-1)/resolution);
            Vector3 cur = Trajectory(transform.position, rigidbody.velocity, pAcceleration, i/resolution);
            Debug.DrawLine(prev, cur, pColor);

            if(i == iterationCount-1)
                Gizmos.DrawWireSphere(cur, 1);
        }
    }

    void Update()
    {
    }

    /// <summary>
    /// Constant-acceleration kinematics: p + v t + a t squared / 2.
    /// </summary>
    Vector3 Trajectory(Vector3 pStartPosition, Vector3 pStartVelocity, Vector3 acceleration, float pTime)
    {
        float pTimePow2 = pTime*pTime;
        return pStartPosition + pStartVelocity*pTime + acceleration*.5f*pTimePow2;
    }

    /// <summary>
    /// Velocity component along the acceleration divided by the acceleration's magnitude; for
    /// example, 10 along an acceleration of 5 gives 2. Zero acceleration returns 0 instead of
    /// dividing by zero.
    /// </summary>
    float TrajectoryMax(Vector3 acceleration)
    {
        float accLength = acceleration.magnitude;
        float velAlongAcc = Vector3.Dot(rigidbody.velocity.normalized, acceleration.normalized)*rigidbody.velocity.magnitude;
        if(accLength == 0)
            return 0;
        return velAlongAcc / accLength;
    }

    /// <summary>
    /// Marks the predicted stop point in yellow, then draws the braking curve at 1000 samples per
    /// second. Drawing stops where the cubic starts heading back toward the start position.
    /// </summary>
    void DrawBrakeTrajectory(float pDuration, Color pColor)
    {
        float duration = TimeAtSpeedZero(rigidbody.velocity, brakeConstant);
        Vector3 maxPosition = PositionPerBrakeTime(transform.position, rigidbody.velocity, brakeConstant, duration);
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(maxPosition, .4f);
        Gizmos.color = Color.white;

        float resolution = 1000f;
        int iterationCount = Mathf.FloorToInt(pDuration*resolution);
        for (int i = 1; i < iterationCount; ++i)
        {
            Vector3 prev = PositionPerBrakeTime(transform.position, rigidbody.velocity, brakeConstant, (i-1)/resolution);
            Vector3 cur = PositionPerBrakeTime(transform.position, rigidbody.velocity, brakeConstant, i/resolution);
            Debug.DrawLine(prev, cur, pColor);

            if(Vector3.Distance(transform.position, cur) < Vector3.Distance(transform.position, prev))
            {
                Gizmos.DrawWireSphere(cur, .4f);
                break;
            }
        }
    }

    /// <summary>
    /// Braking model position: p + v t - k squared v t cubed / 6.
    /// </summary>
    Vector3 PositionPerBrakeTime(Vector3 pStartPosition, Vector3 pStartVelocity, float pBrakePower, float pTime)
    {
        Vector3 s = Mathf.Pow(pBrakePower, 2)*pStartVelocity*Mathf.Pow(pTime, 3)/6;
        return pStartPosition + pStartVelocity*pTime - s;
    }

    Vector3 SpeedAtTime(Vector3 pStartVelocity, float pBrakePower, float pTime)
    {
        return pStartVelocity - pBrakePower*pBrakePower*pStartVelocity*pTime*pTime;
    }

    /// <summary>
    /// Returns 1/|k| whatever the velocity, which is where SpeedAtTime reaches zero; brakeConstant
    /// .8 gives 1.25 seconds.
    /// </summary>
    float TimeAtSpeedZero(Vector3 pStartVelocity, float pBrakePower)
    {
        return Mathf.Sqrt(1/(pBrakePower*pBrakePower));
    }

    /// <summary>
    /// Keeps the forward component of velocity scaled by pBrakePower and negates it times mass; the
    /// fixedDeltaTime division and multiplication cancel. Example: mass 1000, forward speed 10 and
    /// power .5 give 5000 backward.
    /// </summary>
    Vector3 CalculateSimpleBrakePower(float pBrakePower)
    {
        Vector3 velocity = rigidbody.velocity*pBrakePower/Time.fixedDeltaTime;
        Vector3 projVelOnWheel = Vector3.Dot(transform.forward, velocity) * transform.forward;
        Vector3 brakeForce = -projVelOnWheel * rigidbody.mass;
        return brakeForce*Time.fixedDeltaTime;
    }

    /// <summary>
    /// Rebuilds the wheel state and stops all linear and angular motion.
    /// </summary>
    public void Reset()
    {
        SetupWheels();
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;
    }
}
