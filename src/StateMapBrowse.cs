/*
 * The interactive level map. Begin goes through the level buttons, giving each its index and
 * marking it FINISHED, UNLOCKED or LOCKED from the missions the player owns. Finished and unlocked
 * buttons open a level preview. Locked buttons show a confirm box that returns to the map. Back or
 * Escape goes to the menu.
 */
using System.Collections.Generic;
using Hello;
using Hello.Dependency;
using UnityEngine;

public class StateMapBrowse : UDBaseState 
{
	public StateMapBrowse() {
	}

	public override void Begin() {
		ViewMap view;
		viewManager.SetShowingViews(new View[]{view = viewManager.GetView<ViewMap>()});
		UDButtonLevel previousButton = null;
		
		view.backButton.onClicked = GoToMenu;
		
        view.levelButtons.ForEach((pElement, pIndex) => {
            pElement.mission.levelIndex = pIndex;
            GameAttribute attrib = null;
			
			// A level is playable when it is the first or its previous button's mission is owned;
			// owning levels 1 and 2 unlocks 3 and keeps 4 locked.
			bool canPlayThisLevel = (previousButton == null || this.session.playerInfo.OwnsAttribute(previousButton.mission));
			
			bool ownsLevel = this.session.playerInfo.OwnsAttribute(pElement.mission);

			if (ownsLevel)
			{
				pElement.state = UDButtonLevel.State.FINISHED;
				pElement.onClicked = (() => { GotoLevelPreview(attrib, pElement.mission, pIndex);});
			}
			else
			{
				if (canPlayThisLevel)
				{
					pElement.state = UDButtonLevel.State.UNLOCKED;
					pElement.onClicked = (() => { GotoLevelPreview(attrib, pElement.mission, pIndex);});
				}
				else
				{
					pElement.state = UDButtonLevel.State.LOCKED;
					pElement.onClicked = (() => {
						session.GotoState(new StateConfirm {
							onOK = ()=>session.GotoState(new StateMapBrowse()),
							question = GlobalizationStringDatabase.instance.GetString("confirm_box.level_locked",Globalizer.Language.NONE)});
						});
				}
			}
			
			// Setup gets a 1-based number, and the two star flags count only when the level is
			// owned.
			pElement.Setup(pIndex + 1, ownsLevel, ownsLevel && pElement.mission.noDamageTakenBest, ownsLevel && pElement.mission.pickupLimitReachedBest);
            // Kept for the next element's unlock check.
            previousButton = pElement;
        });

	}

	public override void End() {
	}

	public override void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			GoToMenu();
		}
	}

	private void GotoLevelPreview(GameAttribute pAttribute, Mission pMission, int pIndex)
	{
		this.session.GotoState(new StateLevelPreview(pMission));
	}

	private void GoToMenu() {
		this.session.GotoState(new StateMenuSetup());
	}

	public override IList<IDependency> GetDependencies() {
		return new IDependency[] {new GamePoolsDependency(), new GUIDependency(session)};
	}
}
