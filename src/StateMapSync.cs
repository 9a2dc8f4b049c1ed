/*
 * Map shown when arriving from the menu. It marks the level buttons as in browse mode but disables
 * all clicks and binds the animal switch. It scrolls the map so the last UNLOCKED button sits at
 * the camera centre. AnimateInAllButtons is given GotoBrowse as its callback, which leads on to
 * the clickable StateMapBrowse.
 */
using System.Collections.Generic;
using Hello;
using Hello.Dependency;
using UnityEngine;

public class StateMapSync : UDBaseState 
{
	public StateMapSync() {
	}

	public override void Begin() {
		ViewMap viewMap;
		viewManager.SetShowingViews(new View[]{viewMap = viewManager.GetView<ViewMap>()});
		viewMap.UpdateChosenAnimal();

		UDDragItem map = viewMap.map;
		
		UDButtonLevel currentLevel = null;
		UDButtonLevel previousButton = null;
		
		viewMap.backButton.onClicked = null; //This prevents the back button's onClicked from being triggered.
		
		viewMap.switchAnimalButton.onClicked = () => {
			// The toggled animal is stored on the session as the sanctuary animal.
			this.session.sanctuaryAnimal = viewMap.ToggleAnimal();
		};
		
		viewMap.AnimateInAllButtons(GotoBrowse);
		
        viewMap.levelButtons.ForEach((pElement, pIndex) => {
            pElement.mission.levelIndex = pIndex;
			
			//This prevents the level buttons' onClicked from being triggered.
			pElement.onClicked = null;
			
			bool wasCompletedPreviously = this.session.playerInfo.OwnsAttribute(pElement.mission);
			
			bool canPlayThisLevel = (previousButton == null || this.session.playerInfo.OwnsAttribute(previousButton.mission));
			
			bool ownsLevel = this.session.playerInfo.OwnsAttribute(pElement.mission);

			if (ownsLevel)
			{
				pElement.state = UDButtonLevel.State.FINISHED;
			}
			else
			{
				if (canPlayThisLevel)
				{
					// If several levels are unlocked but not owned, the last one in the loop wins.
					currentLevel = pElement;
					pElement.state = UDButtonLevel.State.UNLOCKED;
				}
				else
				{
					pElement.state = UDButtonLevel.State.LOCKED;
				}
			}
				
			pElement.Setup(pIndex + 1, wasCompletedPreviously, wasCompletedPreviously && pElement.mission.noDamageTakenBest, wasCompletedPreviously && pElement.mission.pickupLimitReachedBest);
            previousButton = pElement;
        });

		// When every level is owned or locked, no button was marked UNLOCKED and the map is not
		// moved.
		if(currentLevel == null){
			return;
		}
		Vector3 start = currentLevel.transform.position;
		// Viewport point (0.5, 0.5) is the camera centre; a button at (3, 1) with centre (0, 0)
		// gives delta (-3, -1).
		Vector3 finish = viewMap.camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0f));
		
		Vector3 delta = finish - start;
		// z is zeroed so the map only moves in the screen plane.
		delta.z = 0;
		map.Move(delta);
	}

	public override void End() {
	}

	public override void Update() {
	}

	private void GotoBrowse()
	{
		this.session.GotoState(new StateMapBrowse());
	}

	public override IList<IDependency> GetDependencies() {
		return new IDependency[] {new GamePoolsDependency(), new GUIDependency(session)};
	}
}
