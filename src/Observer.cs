using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Camera rig that keeps the points of interest it observes in view, from an offset above and behind their centre.
/// </summary>
public class Observer : MonoBehaviour {

	public static Observer main;

	public Vector3 offset = new Vector3(0f, 12f, -25f);

	private List<PointOfInterest> _targets = new List<PointOfInterest>();

	private void OnEnable() {
		main = this;
	}

	public void Observe(PointOfInterest p) {
		if (!_targets.Contains(p)) {
			_targets.Add(p);
		}
	}

	public void Ignore(PointOfInterest p) {
		_targets.Remove(p);
	}

	private void LateUpdate() {
		_targets.RemoveAll(t => t == null);
		if (_targets.Count == 0) {
			return;
		}

		Vector3 centre = Vector3.zero;
		foreach (PointOfInterest target in _targets) {
			centre += target.transform.position;
		}
		centre /= _targets.Count;

		transform.position = centre + offset;
		transform.LookAt(centre);
	}
}
