/*
 * Each physics step adds an impulse torque turning the body's up toward world up, sized by the
 * sine of the tilt.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class CarStabilizer : MonoBehaviour
{
    void Awake()
    {
    }

    void FixedUpdate()
    {
        Vector3 cross = Vector3.Cross(transform.up, Vector3.up);
        rigidbody.AddTorque(cross, ForceMode.Impulse);
    }

}
