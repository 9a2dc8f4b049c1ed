/*
 * Keeps chosen world-space axes of position, rotation and scale at the values they had when the
 * object woke, so moving the parent doesn't change them. Awake records the world values, and each
 * frame Update writes the recorded value back on every flagged axis while the other axes still
 * follow the parent. Validation warns when the object has no parent.
 */
using Hello.Validation;
using UnityEngine;

/// <summary>
/// This script will make it so that a transform doesn't care about its parents transform in localspace
/// </summary>

public class IgnoreParentTransformValues : ValidatableMonoBehaviour
{
	[SerializeField]
	private bool ignorePosX = false;
	[SerializeField]
	private bool ignorePosY = false;
	[SerializeField]
	private bool ignorePosZ = false;
	[SerializeField]
	private bool ignoreRotX = false;
	[SerializeField]
	private bool ignoreRotY = false;
	[SerializeField]
	private bool ignoreRotZ = false;
	[SerializeField]
	private bool ignoreScaleX = false;
	[SerializeField]
	private bool ignoreScaleY = false;
	[SerializeField]
	private bool ignoreScaleZ = false;

	/// <summary>
	/// World-space snapshots taken in Awake; rotation is kept as Euler angles.
	/// </summary>
	private Vector3 startPos;
	private Vector3 startRot;
	private Vector3 startScale;

	protected override void OnValidateComponent(ValidationResultHandler pResultHandler) {
		if(transform.parent == null) {
			pResultHandler(new ValidationResult {message = "Ignore parent transforms but has no parent", source = this});
		}
	}

	void Awake() {
		startPos = transform.position;
		startRot = transform.eulerAngles;
		startScale = transform.lossyScale;
	}
    // Update is called once per frame
    void Update()
    {
		if(ignorePosX || ignorePosY || ignorePosZ) {
			Vector3 newpos = transform.position;
			if(ignorePosX) {
				newpos.x = startPos.x;
			}
			if(ignorePosY) {
				newpos.y = startPos.y;
			}			
			if(ignorePosZ) {
				newpos.z = startPos.z;
			}
			transform.position = newpos;

		}
		if(ignoreRotX || ignoreRotY || ignoreRotZ) {
			Vector3 newRot = transform.eulerAngles;
			if(ignoreRotX) {
				newRot.x = startRot.x;
			}
			if(ignoreRotY) {
				newRot.y = startRot.y;
			}			
			if(ignoreRotZ) {
				newRot.z = startRot.z;
			}
			transform.eulerAngles = newRot;

		}
		if(ignoreScaleX || ignoreScaleY || ignoreScaleZ) {
			Vector3 newScale = transform.lossyScale;
			if(ignoreScaleX) {
				newScale.x = startScale.x;
			}
			if(ignoreScaleY) {
				newScale.y = startScale.y;
			}			
			if(ignoreScaleZ) {
				newScale.z = startScale.z;
			}
			// lossyScale can't be assigned, so the wanted world scale is reached through
			// localScale, computed as local times wanted over current world scale. Example: local
			// 1 under a parent of scale 2 gives lossy 2, and a wanted 1 yields local 0.5.
			Vector3 localScale = transform.localScale;
			Vector3 lossyScale = transform.lossyScale;
			transform.localScale = new Vector3(localScale.x * newScale.x / lossyScale.x, localScale.y * newScale.y / lossyScale.y, localScale.z * newScale.z / lossyScale.z);

		}
    }
}
