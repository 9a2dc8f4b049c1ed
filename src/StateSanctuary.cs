/*
 * Shows the sanctuary scene after a level. Begin resumes the game root and starts loading
 * SceneSanctuary additively. A chain step waits for the load, then hides the game root, applies
 * the sanctuary fog, shows the view and wires its buttons. The music toggle flips a flag that the
 * creature animations and the two text keys follow. End reactivates the game root, tears down the
 * sanctuary root and clears the HUD background. Update must keep running for the queued setup step
 * to happen.
 */
using Hello.ChainReaction;
using Hello.Dependency;
using System.Collections.Generic;
using UnityEngine;

public class StateSanctuary : UDBaseState
{
    private ViewSanctuary sanctuaryView;
    private SanctuaryRoot sanctuaryRoot;

	/// <summary>
	/// When true, the menu button is offered in place of play again.
	/// </summary>
	private bool menuInsteadOfReplay = false;
	
	private ChainReaction _chain = new ChainReaction();

    private const string aviciiMusicKey = "button.avicii";
    private const string originalMusicKey = "button.original";

    private const string aviciiRhinoText = "text.rhino.sanctuary_text";
    private const string originalRhinoText = "text.rhino.sanctuary_text_avicii";
    private const string aviciiElephantText = "text.elephant.sanctuary_text";
    private const string originalElephantText = "text.elephant.sanctuary_text_avicii";

	public StateSanctuary(bool pMenuInsteadOfReplay = false)
	{
		menuInsteadOfReplay = pMenuInsteadOfReplay;
	}

	public override void Begin()
	{
		session.gameRoot.Resume();

		sanctuaryView = viewManager.GetView<ViewSanctuary>();
		var asyncOp = Application.LoadLevelAdditiveAsync("SceneSanctuary");

		// The scene loads asynchronously, so this wait keeps the step below from searching for
		// SanctuaryRoot before it exists.
		_chain.WaitUntil(() => asyncOp.isDone);
		_chain.AddAction(() =>
		{
			MusicHandler.instance.PlayMenuMusic();
			
			sanctuaryRoot = GameObject.FindObjectOfType<SanctuaryRoot>();

			session.gameRoot.Deactivate();
			sanctuaryRoot.gameObject.GetComponentInChildren<FogSettings>().SetFog();

            viewManager.SetShowingViews(new View[] { sanctuaryView = viewManager.GetView<ViewSanctuary>() });
            sanctuaryView.donateButton.onClicked = GotoDonation;
			sanctuaryView.toggleMusicButton.onClicked = ToggleMusicButton;

			// Exactly one of the two buttons is shown, and the hidden one gets an empty handler so
			// an earlier callback cannot fire.
			if (menuInsteadOfReplay)
			{
				sanctuaryView.menuButton.gameObject.SetActive(true);
				sanctuaryView.menuButton.onClicked = () => GotoMenu();

				sanctuaryView.playAgainButton.gameObject.SetActive(false);
				sanctuaryView.playAgainButton.onClicked = () => { };
			}
			else
			{
				sanctuaryView.menuButton.gameObject.SetActive(false);
				sanctuaryView.menuButton.onClicked = () => { };

				sanctuaryView.playAgainButton.gameObject.SetActive(true);
				sanctuaryView.playAgainButton.onClicked = RestartGame;
			}

            UpdateTexts();
		});
	}

    private void ToggleMusicButton()
    {
        // The flag is flipped first because ToggleAnimalDance and UpdateTexts both read it.
        MusicHandler.instance.jalvoriaMusicEnabled = !MusicHandler.instance.jalvoriaMusicEnabled;
        MusicHandler.instance.PlayMenuMusic();

		ToggleAnimalDance();

        UpdateTexts();
    }

    /// <summary>
    /// Switches every creature animator in the loaded scenes to match the flag.
    /// </summary>
    private void ToggleAnimalDance()
    {
		if(MusicHandler.instance.jalvoriaMusicEnabled)
		{
			foreach (var controller in GameObject.FindObjectsOfType<CreatureAnimatorController>())
			{
				controller.IdleAvicii();
			}
		}
		else
        {
			foreach (var controller in GameObject.FindObjectsOfType<CreatureAnimatorController>())
			{
				controller.BackToIdle();
			}
		}
    }

    private void UpdateTexts()
    {
        // The music label and info text keys are picked from the flag and the sanctuary animal.
        // Any animal other than RHINO uses the elephant keys.
        if (MusicHandler.instance.jalvoriaMusicEnabled)
        {
            sanctuaryView.musicText.key = originalMusicKey;

            switch (session.sanctuaryAnimal)
            {
                case Mission.GameAnimal.RHINO:
                    {
                        sanctuaryView.infoText.key = originalRhinoText;
                        break;
                    }

                default:
                    {
                        sanctuaryView.infoText.key = originalElephantText;
                        break;
                    }
            }
        }
        else
        {
            sanctuaryView.musicText.key = aviciiMusicKey;

            switch (session.sanctuaryAnimal)
            {
                case Mission.GameAnimal.RHINO:
                    {
                        sanctuaryView.infoText.key = aviciiRhinoText;
                        break;
                    }

                default:
                    {
                        sanctuaryView.infoText.key = aviciiElephantText;
                        break;
                    }
            }
        }

        // The keys only take effect once each text field refreshes its string.
        sanctuaryView.musicText.UpdateString();
        sanctuaryView.infoText.UpdateString();
    }

	private void SetupGameSession()
	{
		session.gameSession = new GameSession() { mission = session.gameSession.mission };
	}

	private void RestartGame()
	{
		// Every exit clears the music flag, so the special menu track does not carry over into the
		// next state.
		MusicHandler.instance.jalvoriaMusicEnabled = false;
		MusicHandler.instance.PlayNatureMusic();

		// Resetting the session keeps the mission and discards this run's results before the setup
		// state starts.
		SetupGameSession();

		session.TransitionToState(new StateGameTeardown(() => session.GotoState(new StateGameSetup())));
	}

	private void GotoMenu()
	{
		MusicHandler.instance.jalvoriaMusicEnabled = false;
		MusicHandler.instance.PlayMenuMusic();

		session.TransitionToState(new StateGameTeardown(()=>session.GotoState(new StateMenuSetup())));
	}

	private void GotoMap()
	{
		MusicHandler.instance.jalvoriaMusicEnabled = false;
		MusicHandler.instance.PlayMenuMusic();

		session.TransitionToState(new StateGameTeardown(()=>session.GotoState(new StateMapSync())));
	}

    private void GotoDonation()
    {
        // Opens the donation page in the system browser and leaves the current state as it is.
        Application.OpenURL("https://foundation.example/get-involved/donations/support-foundation/");
    }

    private void TeardownSanctuaryRoot()
    {
        // sanctuaryRoot is only assigned inside the chain step in Begin, so this relies on that
        // step having run.
        sanctuaryRoot.Teardown();   
    }

	public override void End()
	{
		session.gameRoot.Activate();

		TeardownSanctuaryRoot();

		// Sets the HUD background to fully transparent black (alpha 0).
		viewManager.GetView<ViewHUD>().background = new Color(0, 0, 0, 0);
	}

	public override void Update()
	{
		_chain.Update();
	}

	public override IList<IDependency> GetDependencies()
	{
		return new List<IDependency>{new GamePoolsDependency(), new GUIDependency(session)};
	}
}
