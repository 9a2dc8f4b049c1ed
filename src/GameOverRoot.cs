/*
 * Holds the four end-screen animal transforms found during validation. Initialize shows the adult
 * and baby of the mission's animal and hides the other pair, and Teardown destroys the whole
 * object.
 */
using UnityEngine;

public class GameOverRoot : ValidatableMonoBehaviour {
    
  internal Transform rhinoAdult, elephantAdult, rhinoBaby, elephantBaby;
    
  protected override void OnValidateComponent(Hello.Validation.ValidationResultHandler pResultHandler) {
    rhinoAdult = GetElement<Transform>("*/RhinoEnd");
    elephantAdult = GetElement<Transform>("*/ElephantEnd");
    rhinoBaby = GetElement<Transform>("*/RhinoBabyEnd");
    elephantBaby = GetElement<Transform>("*/ElephantBabyEnd");
  }
	
	public void Initialize(Mission pMission) {
    // Any animal other than RHINO shows the elephant pair.
    bool animalIsRhino = pMission.gameAnimal == Mission.GameAnimal.RHINO;

    rhinoAdult.gameObject.SetActive(animalIsRhino);
    rhinoBaby.gameObject.SetActive(animalIsRhino);
    elephantAdult.gameObject.SetActive(!animalIsRhino);
    elephantBaby.gameObject.SetActive(!animalIsRhino);
	}
	
	public void Teardown() {
		Destroy(gameObject);
	}
}
