using UnityEngine;

/// <summary>
/// Spring of one wheel (under the car's "Wheels" object): pushes the car body up from the ground below it;
/// its foot is the wheel's contact point.
/// </summary>
public class SuspensionSpring : MonoBehaviour {

	public Transform foot;
	public float restLength = 0.5f;
	public float stiffness = 30f;
	public float damping = 3f;

	private Rigidbody _body;
	private float _lastCompression;

	private void Awake() {
		_body = transform.parent.parent.rigidbody;
		if (foot == null) {
			foot = new GameObject("Foot").transform;
			foot.parent = transform;
		}
		Reset();
	}

	/// <summary>
	/// Puts the foot back on the wheel.
	/// </summary>
	public void Reset() {
		_lastCompression = 0f;
		foot.localPosition = Vector3.zero;
	}

	private void FixedUpdate() {
		RaycastHit hit;
		if (!Physics.Raycast(new Ray(transform.position, -transform.up), out hit, restLength, -1)) {
			_lastCompression = 0f;
			return;
		}

		foot.position = hit.point;
		float compression = restLength - hit.distance;
		float force = compression * stiffness + (compression - _lastCompression) / Time.fixedDeltaTime * damping;
		_lastCompression = compression;
		_body.AddForceAtPosition(transform.up * force, transform.position);
	}
}
