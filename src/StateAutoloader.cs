/*
 * Scene helper that boots into a chosen state when no UDRunner exists. It picks an action from
 * autoState. GotoState destroys every top-level object, stores the state on
 * UDRunner.autostartState and loads the boot scene. The helper destroys itself in every case.
 */
using System.Collections.Generic;
using UnityEngine;
using Hello;

public class StateAutoloader : MonoBehaviour
{
	public ApplicationStateEnum autoState = ApplicationStateEnum.GUI_TEST;

	void Awake()
	{
		if (transform.parent != null)
		{
			// It must be a top-level object; otherwise only an error is logged.
			Debug.LogError("State autorunner must be free");	
		}

		System.Object startup = GameObject.FindObjectOfType(typeof(UDRunner));

		if (startup == null)
		{
			Dictionary<ApplicationStateEnum, System.Action> autoAction = new Dictionary<ApplicationStateEnum, System.Action>();
			autoAction.Add(ApplicationStateEnum.TRUCKING_TEST, () => {TestLevel();});
			autoAction.Add(ApplicationStateEnum.INTRO_STATE, () => {GotoState(new StateIntro());});
		
			// GUI_TEST has no entry, so with the default value nothing is started.
			if (autoAction.ContainsKey(autoState)) 
			{
				autoAction[autoState]();
			}
		}

		

		Destroy(gameObject);
	}

	private void TestLevel()
	{

	}

	private void GotoState(UDBaseState pState){

		var allGameObjects =  GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];

		var topLevelObjects = allGameObjects.FindAll((GameObject p) => {return p.transform.parent == null;});

		topLevelObjects.ForEach((GameObject p) => {Destroy(p);
		});

		UDRunner.autostartState = pState;
		Application.LoadLevel("SceneBoot");	
	}

	public enum ApplicationStateEnum
	{
		TRUCKING_TEST,
		GUI_TEST,
		INTRO_STATE,
	}
}
