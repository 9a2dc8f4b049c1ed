/*
 * Drives a box-shaped car whose suspension is handled by SuspensionSpring components on its wheel
 * children, found in SetupWheels either as one centre wheel or as four corner wheels. Setting
 * paused turns those springs on or off, and also blocks input and the per-step slip correction.
 * PushForward applies clamped engine impulses at the wheel feet, and Steer applies a clamped
 * sideways force at the front. The wheel array must be filled before paused is set, since the
 * setter walks it.
 */
using UnityEngine;

public class BoxCar : MonoBehaviour
{
    private const float CAST_DISTANCE = 100;
    private const float RAY_START_ABOVE_BUFFER = 3.3f;
    private const float STEER_AMT = 40;


    [System.Serializable]
    public class Wheel
    {
        public SuspensionSpring suspension;
    }

    public bool monowheel;
    private bool _paused = false;
	public float width = 1;
	public float length = 2;
	public float maxEngineImpulse = 0.2f;
    public float maxTurnImpulse = 100f;
    
    [SerializeField] private SuspensionSpring[] wheels;

    /// <summary>
    /// Pausing disables every spring component, so the suspension stops along with the driving
    /// input.
    /// </summary>
    public bool paused
    {
        get
        {
            return _paused;
        }
        set
        {
            _paused = value;
            foreach (SuspensionSpring spring in wheels)
            {
                spring.enabled = !value;
            }
        }
    }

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
    /// In monowheel mode there is only a single centre wheel. Otherwise the array is ordered FL,
    /// FR, BL, BR, and PushForward depends on that order.
    /// </summary>
    private void SetupWheels()
    {
        if (monowheel)
        {
            wheels = new SuspensionSpring[] {
                transform.Find("Wheels/Center").GetComponent<SuspensionSpring>()
            };
        }
        else
        {
            wheels = new SuspensionSpring[] {
                    transform.Find("Wheels/FL").GetComponent<SuspensionSpring>(),
                    transform.Find("Wheels/FR").GetComponent<SuspensionSpring>(),
                    transform.Find("Wheels/BL").GetComponent<SuspensionSpring>(),
                    transform.Find("Wheels/BR").GetComponent<SuspensionSpring>()
                };
        }
    }

    /// <summary>
    /// Passes the reset on to every spring in the current wheel array.
    /// </summary>
    public void Reset()
    {
        foreach (var item in wheels)
        {
            item.Reset();
        }
    }

    void OnDrawGizmos()
    {
        // Rebuilds the array while editing, so a change to monowheel is reflected in the
        // serialized wheels before play.
        if (!Application.isPlaying || wheels == null)
        {
            SetupWheels();
            return;
        }
    }

    /// <summary>
    /// Removes pScale of the velocity along pDirection at the point as an immediate velocity
    /// change. With a unit direction, 10% of the sideways slip is taken off each step.
    /// </summary>
    void CapVelocity(Vector3 pPosition, Vector3 pDirection, float pScale)
    {
        Vector3 velocityAtPosition = rigidbody.GetPointVelocity(pPosition);
        Vector3 projection = pDirection * Vector3.Dot(pDirection, velocityAtPosition) * pScale;
        rigidbody.AddForceAtPosition(-projection, pPosition, ForceMode.VelocityChange);
    }

    void FixedUpdate()
    {
        if (paused) return;
        
        Vector3 flatRight = transform.right;
        flatRight.y = 0;

        CapVelocity(backGlobal, flatRight, 0.1f);
    }

    /// <summary>
    /// Signed speed along the body's forward axis. It is negative when reversing.
    /// </summary>
    public float forwardVelocity { get { return Vector3.Dot(transform.forward, rigidbody.velocity); } }

    public void PushForward(float s)
    {
        if (paused) return;
        // Clamps the input to the engine limit. With the default of 0.2, an input of 1 becomes 0.2
        // and -3 becomes -0.2.
        s = Mathf.Clamp(s, -maxEngineImpulse, maxEngineImpulse);
        Vector3 forceVector = transform.forward * s;

        if (monowheel)
        {
            rigidbody.AddForceAtPosition(forceVector, wheels[0].foot.position, ForceMode.Impulse);
        }
        else
        {
            //Wheels share force
            rigidbody.AddForceAtPosition(forceVector / 2, wheels[0].foot.position, ForceMode.Impulse);
            rigidbody.AddForceAtPosition(forceVector / 2, wheels[1].foot.position, ForceMode.Impulse);
        }
    }

    public void Steer(float s)
    {
        if (paused) return;
        // The clamped value is applied as an ordinary continuous force, not an impulse, at the
        // front of the body.
        s = Mathf.Clamp(s, -maxTurnImpulse, maxTurnImpulse);

        Vector3 flatRight = transform.right;
        flatRight.y = 0;

        rigidbody.AddForceAtPosition(flatRight * s, frontGlobal);
    }
}
