/*
 * Plays a sequence when any collider enters this object's trigger. Validation looks up the
 * sequence player at the "/Sequence" path and also reports a missing or non-trigger collider. That
 * lookup has to run before a trigger event arrives.
 */
using UnityEngine;
using Hello.Validation;
using CalmefenSequences;

[RequireComponent(typeof(BoxCollider))]
public class SequenceTrigger : ValidatableMonoBehaviour
{	
    CalmefenSequencePlayer calmefenSequencePlayer;
	
    protected override void OnValidateComponent(ValidationResultHandler pResultHandler)
    {
        calmefenSequencePlayer = this.GetElement<CalmefenSequencePlayer>("/Sequence");

        var collider = GetComponent<Collider>();

        if (collider == null)
        {
            pResultHandler(new ValidationResult()
            {
                message = "No Collider",
                source = this
            });
        }
        else if (!collider.isTrigger)
        {
            pResultHandler(new ValidationResult()
            {
                message = "Collider needs to be trigger",
                source = this
            });
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // col is not checked, so any entering collider starts playback.
        calmefenSequencePlayer.Play();
    }

}
