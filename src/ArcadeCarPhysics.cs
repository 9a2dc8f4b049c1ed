/*
 * Runs a raycast suspension for a four-wheeled rigidbody and adds simple driving controls. Each
 * FixedUpdate casts one ray per wheel to fill in the wheel's contact data, turns the ground
 * distance into an upward force through the wheel's PID, and applies that force at the wheel's
 * base point. After the wheels, it removes part of the sideways slip at the rear axle. Wheel
 * layout comes from width, length and optimalGroundClearance, and OnDrawGizmos rebuilds it in the
 * editor. SetSpeed and Steer are the external inputs.
 */
using UnityEngine;

public class ArcadeCarPhysics : MonoBehaviour 
{
    private const float CAST_DISTANCE = 100;
    private const float RAY_START_ABOVE_BUFFER = 3.3f;
    private const float STEER_AMT = 40;

    [System.Serializable]
    public class Wheel
    {
        public Transform transform;
        public Vector3 hitTangentForward = Vector3.forward;
        public Vector3 hitTangentRight = Vector3.right;
        public Vector3 hitNormal = Vector3.up;
        public Vector3 basePosition = Vector3.zero;
        public Vector3 maxPosition = Vector3.zero;
        public Vector3 velocityAtPoint = Vector3.zero;
        public float previousDistanceFromGround;
        public float distanceFromGround;
        public VectorPID suspensionPID;

        /// <summary>
        /// Halfway between the rest position and the fully lowered position.
        /// </summary>
        public Vector3 midPosition
        {
            get
            {
                return Vector3.Lerp(basePosition, maxPosition, 0.5f);
            }
        }

        public Vector3 currentPos
        {
            get
            {
                return transform.localPosition;
            }
        }

        /// <summary>
        /// Scales the forward speed at the contact point by 1/1000 × 3600, which is 3.6. For
        /// example, 10 units per second along the ground tangent gives 36. A negative value means
        /// the wheel is rolling backwards.
        /// </summary>
        public float speed
        {
            get
            {
                return Vector3.Dot(hitTangentForward, velocityAtPoint) / 1000 * 60 * 60;
            }
        }
    }
    
    /// <summary>
    /// Starts true, so FixedUpdate applies no forces until something clears this flag.
    /// </summary>
    public bool paused = true;


    [SerializeField] private Wheel[] wheels;

    public float optimalGroundClearance;
	public float suspensionDamping;
	public float width = 1;
	public float length = 2;

    public float speed = 40;

    public LayerMask suspensionRaycastLayer;




    /// <summary>
    /// Wheel corners are in local space, centred on the body. A width of 1 puts the left wheels at
    /// x = -0.5 and the right wheels at x = 0.5.
    /// </summary>
    private Vector3 flWheelPosition
    {
        get
        {
            return front + Vector3.right * width * -0.5f;
        }
    }

    private Vector3 frWheelPosition
    {
        get
        {
            return front + Vector3.right * width * 0.5f;
        }
    }

    private Vector3 blWheelPosition
    {
        get
        {
            return back + Vector3.right * width * -0.5f;
        }
    }
    private Vector3 brWheelPosition
    {
        get
        {
            return back + Vector3.right * width * 0.5f;
        }
    }

    private Vector3 front
    {
        get
        {
            return Vector3.forward * length * 0.5f;
        }
    }

    private Vector3 frontGlobal
    {
        get
        {
            return transform.TransformPoint(front);
        }
    }
    private Vector3 back
    {
        get
        {
            return Vector3.forward * length * -0.5f;
        }
    }

    private Vector3 backGlobal
    {
        get
        {
            return transform.TransformPoint(back);
        }
    }

    /// <summary>
    /// Builds the four wheels in FL, FR, BL, BR order from child transforms. Each maxPosition is
    /// the base position lowered by optimalGroundClearance along local up. Calling this replaces
    /// the array, so any per-wheel PID must be copied back afterwards.
    /// </summary>
    private void SetupWheels()
    {
        wheels = new Wheel[]
        {
            new Wheel() { transform = transform.Find("Wheels/FL"), basePosition = flWheelPosition, maxPosition = flWheelPosition - Vector3.up * optimalGroundClearance },
            new Wheel() { transform = transform.Find("Wheels/FR"), basePosition = frWheelPosition, maxPosition = frWheelPosition - Vector3.up * optimalGroundClearance },
            new Wheel() { transform = transform.Find("Wheels/BL"), basePosition = blWheelPosition, maxPosition = blWheelPosition - Vector3.up * optimalGroundClearance },
            new Wheel() { transform = transform.Find("Wheels/BR"), basePosition = brWheelPosition, maxPosition = brWheelPosition - Vector3.up * optimalGroundClearance }
        };
    }

    private void UpdateWheel(Wheel pWheel)
    {
        // The ray starts RAY_START_ABOVE_BUFFER above the wheel's base point, so ground that has
        // risen slightly above the base is still hit.
        Vector3 rayCastCenter = transform.TransformPoint(pWheel.basePosition + Vector3.up * RAY_START_ABOVE_BUFFER);
        Ray ray = new Ray(rayCastCenter, transform.up * -1);

        // Saves the last step's distance before this step overwrites it.
        pWheel.previousDistanceFromGround = pWheel.distanceFromGround;

        RaycastHit hit;
        //Raycast down
        if (Physics.Raycast(ray, out hit, CAST_DISTANCE + RAY_START_ABOVE_BUFFER, suspensionRaycastLayer.value))
        {
            pWheel.transform.position = hit.point;
            // Crossing the wheel's right axis with the surface normal gives a forward direction
            // lying along the ground. Crossing the normal with that forward direction gives the
            // matching right direction.
            pWheel.hitTangentForward = Vector3.Cross(pWheel.transform.right, hit.normal);
            pWheel.hitTangentRight = Vector3.Cross(hit.normal, pWheel.hitTangentForward);
            
            pWheel.hitNormal = hit.normal;
            pWheel.velocityAtPoint = rigidbody.GetPointVelocity(pWheel.transform.position);
            // Subtracting the buffer measures from the base point. A hit at 4.0 gives 0.7, and
            // ground above the base gives a negative value.
            pWheel.distanceFromGround = hit.distance - RAY_START_ABOVE_BUFFER;
        }
        //No ground reached
        else
        {
            pWheel.hitTangentForward = Vector3.forward;
            pWheel.hitTangentRight = Vector3.right;
            pWheel.hitNormal = Vector3.up;
            pWheel.velocityAtPoint = Vector3.zero;
            pWheel.distanceFromGround = CAST_DISTANCE;
        }
    }

    float GetSuspensionForce(Wheel wheel)
    {
        
        // A distance of CAST_DISTANCE or more means the ray found no ground, so no force is
        // applied and the PID is not advanced.
        if (wheel.distanceFromGround >= CAST_DISTANCE)
        {
            return 0;
        }
        
        return wheel.suspensionPID.Update(wheel.distanceFromGround, Time.fixedDeltaTime);
    }



    void OnDrawGizmos()
    {
        // Runs in the editor, or whenever the wheel array is missing. It rebuilds the wheels from
        // the current dimensions and poses each wheel transform at its base position.
        if (!Application.isPlaying || wheels == null)
        {
            Wheel[] configuredWheels = wheels;
            SetupWheels();
            // Copies the PID settings across by index, so values tuned in the inspector survive
            // the rebuild.
            for (int i = 0; configuredWheels != null && i < Mathf.Min(configuredWheels.Length, wheels.Length); i++)
            {
                wheels[i].suspensionPID = configuredWheels[i].suspensionPID;
            }
            foreach (Wheel wheel in wheels)
            {
                wheel.transform.localPosition = wheel.basePosition;
                wheel.transform.localRotation = Quaternion.identity;
            }
            return;
        }
    }

    /// <summary>
    /// Removes the fraction pScale of the velocity component along pDirection at a point, as an
    /// immediate velocity change. With a unit direction, 5 units per second of slip and a scale of
    /// 0.1, 0.5 is removed each step. The amount removed grows with the square of pDirection's
    /// length.
    /// </summary>
    void CapVelocity(Vector3 pPosition, Vector3 pDirection, float pScale)
    {
        Vector3 velocityAtPosition = rigidbody.GetPointVelocity(pPosition);
        Vector3 projection = pDirection * Vector3.Dot(pDirection, velocityAtPosition) * pScale;
        rigidbody.AddForceAtPosition(-projection, pPosition, ForceMode.VelocityChange);
    }

	void FixedUpdate ()
    {
        if (paused) return;

        // Each wheel is raycast before its force is computed, because GetSuspensionForce reads the
        // distance that UpdateWheel has just written.
        foreach (Wheel wheel in wheels)
        {
            UpdateWheel(wheel);

            float suspensionForce = GetSuspensionForce(wheel);
            rigidbody.AddForceAtPosition(suspensionForce * transform.up, transform.TransformPoint(wheel.basePosition));
            
            Vector3 pos = transform.TransformPoint(wheel.basePosition);
            // The debug line's length equals the force value, so its size shows how strongly each
            // corner is being pushed.
            Debug.DrawLine(pos, pos + transform.up * suspensionForce);

        }

        Vector3 flatRight = transform.right;
        // Zeroing y keeps the slip correction horizontal when the body is tilted.
        flatRight.y = 0;

        CapVelocity(backGlobal, flatRight, 0.1f);
	}

    /// <summary>
    /// Replaces the whole velocity, including any vertical and sideways parts. With s = 0.5 and
    /// speed = 40, the body moves forward at 20 units per second.
    /// </summary>
    public void SetSpeed(float s)
    {
        rigidbody.velocity = transform.forward * s * speed;
    }

    /// <summary>
    /// A sideways force at the front axle, away from the centre, turns the body as well as pushing
    /// it.
    /// </summary>
    public void Steer(float s)
    {
        Vector3 flatRight = transform.right;
        flatRight.y = 0;
        
        rigidbody.AddForceAtPosition(flatRight * s, frontGlobal);
    }
}
