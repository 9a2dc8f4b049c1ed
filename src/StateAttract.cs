/*
 * State that hides every view and waits; pressing Escape moves to the menu state, and only the GUI
 * dependency is needed.
 */
using System.Collections.Generic;
using Hello.Dependency;
using UnityEngine;
public class StateAttract : UDBaseState
{	
	public override void Begin()
    {
        viewManager.SetShowingViews(new View[]{});
    }

    public override void End()
    {
       
    }

    void GotoMenu()
    {
        session.GotoState(new StateMenu());
    }

    public override void Update()
    {
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			GotoMenu();
		}
    }

    public override IList<IDependency> GetDependencies()
    {
		return new IDependency[]{ new GUIDependency(session) };
    }
}
