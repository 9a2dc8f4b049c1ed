/*
 * Root object with an empty validation hook; Teardown destroys its whole GameObject.
 */
using UnityEngine;
using Hello.Validation;

public class SanctuaryRoot : ValidatableMonoBehaviour
{
    protected override void OnValidateComponent(ValidationResultHandler pResultHandler)
    {
       
    }

	// Use this for initialization
	void Start ()
	{
	
	}

    public void Teardown()
    {
        Destroy(gameObject);
    }
}
