/*
 * Prepares the lose screen text and moves straight on to StateResult: it picks a random failure
 * message key for the mission's animal and sets it on the lose view before leaving.
 */
using Hello.Dependency;
using System.Collections.Generic;
using UnityEngine;
using System;

public class StateGameLose : UDBaseState 
{	
    ViewResultLose loseView;
	
	readonly int RANDOM_RHINO_STRINGS = 16;
    readonly int RANDOM_ELEPHANT_STRINGS = 9;
	
    const string RHINO_JSON_KEY = "rhino";
    const string ELEPHANT_JSON_KEY = "elephant";
	
    public override void Begin()
    {
        loseView = session.viewManager.GetView<ViewResultLose>();


		string animalTextKey = session.gameSession.mission.gameAnimal == Mission.GameAnimal.RHINO ? RHINO_JSON_KEY : ELEPHANT_JSON_KEY;
		// Int Random.Range excludes its upper bound, so the +1 gives 1 to 16 for the rhino and 1
		// to 9 otherwise; rhino with 7 gives text.rhino.level_failed_7.
		int index = UnityEngine.Random.Range(1, (session.gameSession.mission.gameAnimal == Mission.GameAnimal.RHINO ? RANDOM_RHINO_STRINGS : RANDOM_ELEPHANT_STRINGS) + 1);

        loseView.globalizedGameOverText.key = string.Format("text.{0}.level_failed_{1}", animalTextKey, index);
        // Validate refreshes the localized text from the new key before the state switches away.
        loseView.globalizedGameOverText.Validate();
        
        session.GotoState(new StateResult());
    }
    
    public override void End()
    {  
		
    }

    public override void Update()
    {

    }

    public override IList<IDependency> GetDependencies()
    {
        return new IDependency[]
            {
                new GamePoolsDependency(),
                new GUIDependency(session),
                new GameRootDependency(session)
            };
    }
}
