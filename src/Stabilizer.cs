/*
 * A PID fed with the tilt vector (up crossed with world up, scaled by force) produces the
 * corrective torque each physics step.
 */
using UnityEngine;


public class Stabilizer : MonoBehaviour
{
    public float force = 1;

    public Vector3PID controller = new Vector3PID(5, 2, .2f);

    void FixedUpdate()
    {
        Vector3 targetVector = Vector3.Cross(transform.up, Vector3.up);

        rigidbody.AddTorque(controller.Update(targetVector*force, Time.fixedDeltaTime));
    }
}
