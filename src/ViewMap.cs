/*
 * Level-select map view. Validation looks up the animal sprites and icons, the back and switch
 * buttons, the switch glow animation, the draggable map and the five level buttons. ToggleAnimal
 * flips between rhino and elephant, and UpdateChosenAnimal then sets chosenCharacter, shows the
 * chosen animal's sprite and the other animal's icon, and plays the chosen animal's clip.
 * AnimateInAllButtons queues button intros on a ChainReaction that UpdateView advances each frame.
 */
using System;

using UnityEngine;
using Hello;
using Hello.Validation;

public class ViewMap : View {
	private const int LEVEL_COUNT = 5;

	public GameObject rhinoCharacter;
	public GameObject elephantCharacter;
	public AudioClip elephantClip;
	public AudioClip rhinoClip;

	[HideInInspector]
	public GameObject chosenCharacter;

	internal Mission.GameAnimal chosenAnimal;
	
	private tk2dSprite rhino, elephant, rhinoIcon, elephantIcon;

	internal UDButton backButton, switchAnimalButton;

	internal UDDragItem map;

	internal UDButtonLevel[] levelButtons;

	private Animation animalSwitchGlow;

	private Hello.ChainReaction.ChainReaction _chainReaction = new Hello.ChainReaction.ChainReaction();

	#region View implementation

	protected override void OnValidateView (ValidationResultHandler pResultHandler)
	{
		this.rhino = GetElement<tk2dSprite>("*/Rhino");
		this.rhinoIcon = GetElement<tk2dSprite>("*/RhinoIcon");
		this.elephant = GetElement<tk2dSprite>("*/Elephant");
		this.elephantIcon = GetElement<tk2dSprite>("*/ElephantIcon");
		this.backButton = GetElement<UDButton>("*/ButtonBack");
		this.switchAnimalButton = GetElement<UDButton>("*/ButtonSwitchAnimal");
		this.animalSwitchGlow = GetElement<Animation>("*/AnimalSwitchGlow");

		this.levelButtons = new UDButtonLevel[LEVEL_COUNT];
		// The lambda builds each path from the index formatted with two digits, so index 0 gives
		// Level_00 and index 4 gives Level_04.
		levelButtons.Map((p, i)=> GetElement<UDButtonLevel>("*/Map/Level_{0}", i.ToString("d2")));
		this.map = GetElement<UDDragItem>("*/Map");
	}

	#endregion

	#region View implementation

	public void AnimateInAllButtons(Action pOnComplete = null) {

		// A half-second delay comes first. Each button then gets a zero delay followed by its
		// sequenceIn action, and pOnComplete, if given, is queued after the last button.
		_chainReaction.AddDelay(0.5f);
		for (int i = 0; i < levelButtons.Length; i++) {
			var button = levelButtons[i];
			// Each button is shrunk to 0.001 on x and y (z becomes 0) before its intro sequence is
			// queued.
			button.transform.localScale = Vector3.right*0.001f + Vector3.up*0.001f;
			_chainReaction.AddDelay(0f);
			// The lambda captures the loop-local button, so each queued action plays its own
			// button's sequence.
			_chainReaction.AddAction(() => button.sequenceIn.Play());
		}

		if (pOnComplete != null) {
			_chainReaction.AddAction(pOnComplete);
		}
	}

	#endregion

	#region internalMethods

	/// <summary>
	/// Toggles the animal.
	/// </summary>
	/// <returns>The animal.</returns>
	internal Mission.GameAnimal ToggleAnimal() {
		// The running glow is stopped first, so toggling mid-animation restarts it from the
		// beginning.
		if (this.animalSwitchGlow.isPlaying) {
			this.animalSwitchGlow.Stop();
		}
		this.animalSwitchGlow.Play();

		// Any value other than ELEPHANT becomes ELEPHANT.
		if (chosenAnimal == Mission.GameAnimal.ELEPHANT) {
			chosenAnimal = Mission.GameAnimal.RHINO;
		} else {
			chosenAnimal = Mission.GameAnimal.ELEPHANT;
		}

		UpdateChosenAnimal();
		return chosenAnimal;
	}

	/// <summary>
	/// Reset all icons with respect to which animal is chosen.
	/// </summary>
	internal void UpdateChosenAnimal() {
		// Any value other than RHINO takes the elephant branch. The chosen animal's large sprite
		// and the other animal's icon are shown, and the switch button plays the chosen animal's
		// clip.
		if (chosenAnimal == Mission.GameAnimal.RHINO) {
			chosenCharacter = rhinoCharacter;
			rhino.renderer.enabled = true;
			rhinoIcon.renderer.enabled = false;
			elephant.renderer.enabled = false;
			elephantIcon.renderer.enabled = true;

			switchAnimalButton.overrideClickSound.clip = rhinoClip; // on switch: say rhino.
			switchAnimalButton.overrideClickSound.Play();
		} else {
			chosenCharacter = elephantCharacter;
			elephant.renderer.enabled = true;
			elephantIcon.renderer.enabled = false;
			rhino.renderer.enabled = false;
			rhinoIcon.renderer.enabled = true;

			switchAnimalButton.overrideClickSound.clip = elephantClip; // on switch: say elephant.
			switchAnimalButton.overrideClickSound.Play();
		}

	}
	#endregion

	protected override void OnViewEnabled () {

	}
	protected override void OnViewDisabled () {
		
	}

	/// <summary>
	/// Advances the queued button intros each frame.
	/// </summary>
	protected override void UpdateView() {
		this._chainReaction.Update();
	}
}
