/*
 * Preview panel for one mission. Begin sets the localized level title, transitions the panel in
 * and pushes each star in front or behind. A star's position follows whether the player owns the
 * mission and which of its bests are set. Play copies the map's character and animal choice onto
 * the mission, starts a fresh GameSession and goes to StateGameSetup. Back or Escape returns to
 * the map, and End transitions the panel out.
 */
using System.Collections.Generic;
using Hello.Dependency;
using UnityEngine;

public class StateLevelPreview : UDBaseState
{
	//These values determine if the star is behind or in front.
	private const float STAR_FRONT = -100f;
	private const float STAR_BACK = 100f;
	private ViewMap _mapView;
    private Mission mission;
	
	public StateLevelPreview(Mission pMission)
	{
		mission = pMission;
	}
	
	private void SetStar(Transform pTransform, float pZPos)
	{
		Vector3 p = pTransform.localPosition;
		p.z = pZPos;
		pTransform.localPosition = p;
	}
	
	public override void Begin() {
		ViewPreviewLevel view = viewManager.GetView<ViewPreviewLevel>();
		// levelCoreName is filled only once, from the label's text before its key is replaced
		// below.
		if (view.levelCoreName == string.Empty)
		{
			view.levelCoreName = view.levelLabel.text;
		}
		
		Globalizedtk2dTextMesh levelLabelText = view.levelLabel.GetComponent<Globalizedtk2dTextMesh>();
		// For example, levelIndex 0 gives the key "title.level_1".
		levelLabelText.key = "title.level_" + (this.mission.levelIndex + 1);
		levelLabelText.Validate();
		
		viewManager.TransitionIn(
			view,
			null);
		
		this._mapView = viewManager.GetView<ViewMap>();
		
		view.buttonPlay.onClicked = StartGame;
		view.buttonBack.onClicked = GotoMapBrowse;
		
		// Without ownership all three stars go behind; with it the level-complete star comes
		// forward and the other two follow their best flags.
		if (this.session.playerInfo.OwnsAttribute(this.mission))
		{
			SetStar(view.starLevelCompleteYellow.transform, STAR_FRONT);
			if (this.mission.noDamageTakenBest)
			{
				SetStar(view.starExtraMileYellow.transform, STAR_FRONT);
			}
			else
			{
				SetStar(view.starExtraMileYellow.transform, STAR_BACK);
			}
			if (this.mission.pickupLimitReachedBest)
			{
				SetStar(view.starNoCargoDamangeYellow.transform, STAR_FRONT);
			}
			else
			{
				SetStar(view.starNoCargoDamangeYellow.transform, STAR_BACK);
			}
		}
		else
		{
			SetStar(view.starLevelCompleteYellow.transform, STAR_BACK);
			SetStar(view.starExtraMileYellow.transform, STAR_BACK);
			SetStar(view.starNoCargoDamangeYellow.transform, STAR_BACK);
		}
	}

	/// <summary>
	/// Relies on _mapView from Begin; it writes the chosen character and animal onto the same
	/// Mission object the map button holds.
	/// </summary>
	private void SetupGameSession(){
		mission.characterPrefab = _mapView.chosenCharacter;
		mission.gameAnimal = _mapView.chosenAnimal;
		
		session.gameSession = new GameSession {
			mission = mission
		};
    }
    
	private void StartGame(){
		SetupGameSession();
		MusicHandler.instance.PlayNatureMusic();
		this.session.GotoState(new StateGameSetup());
	}
	
	private void GotoMapBrowse(){
		this.session.GotoState(new StateMapBrowse());
	}
	
	public override void End() {
		viewManager.TransitionOut(
			viewManager.GetView<ViewPreviewLevel>());
	}
	
	public override void Update() {
		if(Input.GetKeyDown(KeyCode.Escape)){
			GotoMapBrowse();
		}
	}

	public override IList<IDependency> GetDependencies() {
		return new IDependency[] {new GamePoolsDependency(), new GUIDependency(session)};
	}
}
