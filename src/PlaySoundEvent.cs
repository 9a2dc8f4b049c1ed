/*
 * Plays one footstep effect from a pooled sequence at this object's current position and rotation;
 * the pool is looked up during validation.
 */
using Hello.Validation;
using UnityEngine;

public class PlaySoundEvent : ValidatableMonoBehaviour {
	private CalmefenSequenceEffectPool footStepPool;

	protected override void OnValidateComponent(ValidationResultHandler pResultHandler) {
		footStepPool = this.GetAttribute<CalmefenSequenceEffectPool>("StepEffectPool");
	}

	private void PlayFootstep() {
		footStepPool.PlayEffectAt(transform.position, transform.rotation);
	}
}
