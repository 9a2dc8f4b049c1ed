/*
 * Shows only the about view and wires its back button to return to the donation state.
 */
using System.Collections.Generic;
using Hello.Dependency;

public class StateAboutDonation : UDBaseState
{

    ViewAbout aboutView;

    public override void Begin()
    {
        // aboutView is assigned inside the array initializer, so the field is set before the back
        // button is wired.
        viewManager.SetShowingViews(new View[]
            {         
                aboutView = viewManager.GetView<ViewAbout>()
            });

        aboutView.backButton.onClicked = GotoDonation;
    }

    private void GotoDonation()
    {
        session.GotoState(new StateDonation());            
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
                new GUIDependency(session)
            };
    }   
}
