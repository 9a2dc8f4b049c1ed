/*
 * Shows the result of a finished level. Begin stops every poacher from shooting, then branches on
 * the session result. A loss fades the HUD and switches to the game-over state. A win fills in the
 * win view, places the stars, wires its buttons, and queues a timed star animation and sound
 * sequence on a ChainReaction. Update advances that chain every frame, and Escape leaves for the
 * map at any time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Hello.ChainReaction;
using Hello.Dependency;
using UnityEngine;

/// <summary>
/// When the hunter hit a creature, the hunter is dead or the environment is ruined.
/// </summary>
public class StateResult : UDBaseState
{
	/// <summary>
	/// Local z positions for the stars. An earned star sits at -100 and an unearned one is pushed
	/// to 100.
	/// </summary>
	private const float STAR_FRONT = -100;
	private const float STAR_BACK = 100;

	private View selectedView;

	private ChainReaction chain;

	public StateResult()
	{
	}

	public override void Begin()
	{
		chain = new ChainReaction ();
		// The returned Action is the one handed to TransitionIn at the end. The delays and star
		// steps queued after this line therefore come after that wait.
		Action callback = chain.WaitUntilActionIsInvoked();

		foreach (EvilPoacher poacher in session.gameRoot.poachersInUse)
		{
			poacher.scanner.PauseShoot(true);
		}
		
		if(this.session.gameSession.result == GameSession.GameResult.LOST)
		{
			GotoGameOverScreen();
			// Returns before TransitionIn, because GotoGameOverScreen clears the chain and queues
			// its own steps.
			return;
		}
	
		else if(this.session.gameSession.result == GameSession.GameResult.WON)
		{
			this.session.gameSession.mission.SetStarBest();

			ViewResultWin view = viewManager.GetView<ViewResultWin>();


			// The label's first text is cached once, and the label is reset to it on every win.
			// This way later changes to the label never build on each other.
			if (view.levelCoreName == string.Empty)
			{
				view.levelCoreName = view.levelLabel.text;
			}
			view.levelLabel.text = view.levelCoreName;

			// Winning level index 4 continues to the sanctuary. Every other level returns to the
			// map.
			if(this.session.gameSession.mission.levelIndex == 4)
			{
				view.buttonContinue.onClicked = GotoSanctuaryScreen;
			}
			else
			{
				view.buttonContinue.onClicked = GotoSyncMap;
			}
			view.buttonRetry.onClicked = RestartGame;

			selectedView = view;

			// The level-complete star is always shown in front, while the other two depend on the
			// mission flags.
			SetStar(view.starLevelCompleteYellow.transform, STAR_FRONT);
			SetStar(view.starNoScarsYellow.transform, this.session.gameSession.mission.noDamageTaken ? STAR_FRONT : STAR_BACK);
			SetStar(view.starPickupsTakenYellow.transform, this.session.gameSession.mission.pickupLimitReached ? STAR_FRONT : STAR_BACK);

            // Order: wait 1.5 seconds, start all three sequences from the beginning, play the
            // completion sound and sequence, then optionally the pickups star and after it the
            // no-scars star. Each optional star has half-second gaps around its sound.
            chain.AddDelay(1.5f);
			chain.AddAction(()=>
			{
				view.starLevelCompleteSequence.SampleStart();
                view.starNoScarsSequence.SampleStart();
				view.starPickupsTakenSequence.SampleStart();
			});
			chain.AddAction(()=>{view.starLevelCompleteSoundPool.PlayEffectAt(view.transform.position, new Quaternion()); });
			chain.AddKnodSequencePlayer(view.starLevelCompleteSequence);
			if(this.session.gameSession.mission.pickupLimitReached)
			{
				chain.AddDelay(0.5f);
				chain.AddAction(()=>{view.starPickupsTakenSoundPool.PlayEffectAt(view.transform.position, new Quaternion()); });
                chain.AddDelay(0.5f);
				chain.AddKnodSequencePlayer(view.starPickupsTakenSequence);
			}
			if(this.session.gameSession.mission.noDamageTaken) 
			{
                chain.AddDelay(0.5f);
				chain.AddAction(()=>{view.starNoScarsSoundPool.PlayEffectAt(view.transform.position, new Quaternion()); });
                chain.AddDelay(0.5f);
				chain.AddKnodSequencePlayer(view.starNoScarsSequence);
			}

			int takennum = this.session.gameSession.flowersTaken;
			int totalnum = this.session.gameSession.mission.flowersTotal;
			// Shows the last three digits, one field per digit. For example, 57 taken out of 120
			// gives "0","5","7" and "1","2","0", and 1234 would show as 2, 3, 4.
			view.number1.text = (Mathf.FloorToInt(takennum/100)%10).ToString();
			view.number2.text = (Mathf.FloorToInt(takennum/10)%10).ToString();
			view.number3.text = (takennum%10).ToString();
			view.number4.text = (Mathf.FloorToInt(totalnum/100)%10).ToString();
			view.number5.text = (Mathf.FloorToInt(totalnum/10)%10).ToString();
			view.number6.text = (totalnum%10).ToString();
		}
		else
		{
			// With no result set, selectedView is not assigned here, yet TransitionIn below is
			// still called.
			Debug.LogError("GameSession Result not set!");
		}

		viewManager.TransitionIn(selectedView, callback);
	}

	/// <summary>
	/// Only the z coordinate changes. x and y keep their current layout values.
	/// </summary>
	private void SetStar(Transform pTransform, float pZPos)
	{
		Vector3 displacement = pTransform.localPosition;
		displacement.z = pZPos;
		pTransform.localPosition = displacement;
	}

	private void GotoSanctuaryScreen ()
	{
		ViewSanctuary sanctuaryView = viewManager.GetView<ViewSanctuary>();
		viewManager.SetShowingViews(new View[] {sanctuaryView});
		MusicHandler.instance.PlayMenuMusic();

		session.GotoState(new StateSanctuary(false));
	}

	private void GotoGameOverScreen()
	{
		ViewHUD hud = viewManager.GetView<ViewHUD>();
		hud.fadeToBlackSequence.Play();

		// Clearing drops the wait queued in Begin, so this chain only waits for the fade to end
		// and then switches to the lose view and game-over state.
		chain.Clear ();
		chain.WaitUntil (() => !hud.fadeToBlackSequence.isPlaying);
		chain.AddAction (() => {
			ViewResultLose view = viewManager.GetView<ViewResultLose>();
			viewManager.SetShowingViews(new View[] {view});
			session.GotoState(new StateGameOver());
		});
	}

	private void GotoDonation()
	{
		MusicHandler.instance.PlayMenuMusic();
		
		session.TransitionToState(new StateGameTeardown(()=>session.GotoState(new StateDonation())));		
	}

	private void GotoSyncMap()
	{
		MusicHandler.instance.PlayMenuMusic();
		
		session.TransitionToState(new StateGameTeardown(()=>session.GotoState(new StateMapSync())));
	}

	private void GotoBrowseMap()
	{
		MusicHandler.instance.PlayMenuMusic();
		
		session.TransitionToState(new StateGameTeardown(()=>session.GotoState(new StateMapBrowse())));
	}

	/// <summary>
	/// Resets the game session, keeping the current mission.
	/// </summary>
	private void SetupGameSession()
	{
		session.gameSession = new GameSession() { mission = session.gameSession.mission };
	}

	/// <summary>
	/// The session is reset before teardown starts, so the setup state that follows begins with a
	/// fresh session for the same mission.
	/// </summary>
	private void RestartGame()
	{
		SetupGameSession();

		MusicHandler.instance.PlayNatureMusic();
		
		session.TransitionToState(new StateGameTeardown(()=>session.GotoState(new StateGameSetup())));
	}
	                                               

	/// <summary>
	/// Looks up a dialogue record by key and takes its nodes in the currently selected language.
	/// </summary>
	private void GotoFinalDialogue()
	{
        Dialogue finalDialogue = AttributeDatabase.instance.GetAttribute<Dialogue>("Dialogue_Last");
        List<Dialogue.DialogueNode> dialogueNodes = finalDialogue.GetDialoge( Globalizer.selectedLanguage);
        session.GotoState(new StateFinalDialogueBegin(dialogueNodes));
	}
	
	public override void End()
	{
	}

	/// <summary>
	/// Escape is checked before the chain advances, so it leaves for the map even partway through
	/// the animation.
	/// </summary>
	public override void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			GotoSyncMap();
		}
		chain.Update ();
	}
	
	public override IList<IDependency> GetDependencies()
	{
		return new List<IDependency>{new GamePoolsDependency(), new GUIDependency(session)};
	}
}
