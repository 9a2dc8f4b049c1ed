using UnityEngine;
using Hello.Validation;

public class ViewHUD : View {
	/// <summary>
	/// Animator trigger name, public so other classes can fire the extra-life use animation.
	/// </summary>
	public const string USE_EXTRA_LIFE_TRIGGER = "Use";
	/// <summary>
	/// Needle angle in degrees at sweet spot 1. SweetSpotToAngle maps 0..1 to 0..-240, so 0.5 gives
	/// -120.
	/// </summary>
	private const float SWEETSPOT_NEEDLE_MAX_ROTATION = 240f;
	/// <summary>
	/// Bool parameter on the boost button's Animator. UpdateBoostButton treats it as whether the
	/// button is shown.
	/// </summary>
	private const string BOOST_TRIGGER_ISVISIBLE = "isVisible";
	private const string BOOST_TRIGGER_ACTIVATE = "BoostActivate";

	internal UDButton buttonBoost;
	internal UDButton buttonPause;
	internal UDButton buttonSound;
	internal UDButton buttonSteerLeft;
	internal UDButton buttonSteerRight;

	internal BoostGageMeter boostGageMeter;

	internal UnityEngine.Animator extraLifeAnimator;
	internal tk2dSprite extraLivesRhinoIcon;
	internal tk2dSprite extraLivesElephantIcon;

	internal tk2dTextMesh extraLivesText;

	internal Transform sweetSpotRoot;
	internal Transform needle;

	internal UVScrollArea meterArea;

	internal KnodSequences.KnodSequencePlayer sequenceDamageRumble;
	internal KnodSequences.KnodSequencePlayer sequenceLowHealth;
	internal KnodSequences.KnodSequencePlayer sequenceDamageShake;
	internal KnodSequences.KnodSequencePlayer fadeToBlackSequence;

	internal KnodSequenceEffectPool soundBoostVisiblePool;

	internal tk2dSprite boostIconRhino;
	internal tk2dSprite boostIconElephant;

	private StaminaBar staminaBar;

	private Animator boostButtonGlow;

	internal bool isShowingBoostGage;

    private Hello.ChainReaction.ChainReaction _chain = new Hello.ChainReaction.ChainReaction();

	/// <summary>
	/// Starts at -1 so the first UpdateFlowerCount call differs from it for any non-negative count.
	/// </summary>
	private int lastCoinCount = -1;

	protected override void OnValidateView(ValidationResultHandler pResultHandler) {
		soundBoostVisiblePool = GetAttribute<KnodSequenceEffectPool>("SoundBoostVisiblePool");

		this.buttonPause  =		GetElement<UDButton>("*/ButtonPause");
		this.buttonSound  =		GetElement<UDButton>("*/ButtonSound");
		this.buttonSteerLeft  =	GetElement<UDButton>("*/ButtonSteerLeft");
		this.buttonSteerRight  =GetElement<UDButton>("*/ButtonSteerRight");
		this.buttonBoost  =		GetElement<UDButton>("*/ButtonBoost");
		// The glow Animator sits on the boost button itself, not on a separate element.
		this.boostButtonGlow  =	this.buttonBoost.GetComponent<Animator>();

		this.boostGageMeter = 	GetElement<BoostGageMeter>("*/BoostButtonGage");

		this.extraLifeAnimator = GetElement<Animator>("*/ExtraLifeHolder");
		this.extraLivesRhinoIcon = GetElement<tk2dSprite>("*/ExtralifeRhino");
		this.extraLivesElephantIcon = GetElement<tk2dSprite>("*/ExtralifeElephant");

		this.extraLivesText = 	GetElement<tk2dTextMesh>("*/ExtralifeText");

		this.boostIconElephant = GetElement<tk2dSprite>("*/ButtonElephantBoost");
		this.boostIconRhino = 	GetElement<tk2dSprite>("*/ButtonRhinoBoost");

		this.needle = 			GetElement<Transform>("*/Needle");
		this.sweetSpotRoot = 	GetElement<Transform>("*/SeqNodeDamRumble");

		this.meterArea =		GetElement<UVScrollArea>("*/BoostStrip");
		this.sequenceDamageRumble = GetElement<KnodSequences.KnodSequencePlayer>("_Sequences/SequenceDamageRumble");
		this.sequenceDamageShake = GetElement<KnodSequences.KnodSequencePlayer>("_Sequences/SequenceDamageShake");
		this.sequenceLowHealth = GetElement<KnodSequences.KnodSequencePlayer> ("_Sequences/SequenceLowHealth");
		this.fadeToBlackSequence = GetElement<KnodSequences.KnodSequencePlayer>("_Sequences/FadeToBlack");

		this.staminaBar = this.GetElement<StaminaBar>("*/StaminaBar");
	}

	public void UpdateFlowerCount(int taken, int max) {
		if (taken != lastCoinCount) {
			lastCoinCount = taken;
		}
	}

	/// <summary>
	/// Activate the UI Boost indicator.
	/// </summary>
	/// <param name="pFrom">[0,1] Area start.</param>
	/// <param name="pTo">[0,1] Area end.</param>
	public void Boost(float pFrom, float pTo) {
		// Disables the button while boosting. UpdateBoostButton sets enabled again from the
		// visibility flag.
		this.boostButtonGlow.SetTrigger(BOOST_TRIGGER_ACTIVATE);
		this.buttonBoost.enabled = false;
		meterArea.start = pFrom;
		meterArea.end = pTo;
	}

	internal void ResetBoostButton() {
	}

	internal void UpdateBoostButton(bool pStaminaOverBoostLimit, bool pStaminaBelowBoostLimit) {
		// Nothing changes while the gauge is being shown.
		if (this.isShowingBoostGage) {
			return;
		}

		// Read before the branches below, so enabled reflects the visibility from before this
		// call's changes.
		bool current = this.boostButtonGlow.GetBool(BOOST_TRIGGER_ISVISIBLE);
		
		// Always turn off button if spamming is above limit.
		this.buttonBoost.enabled = current;

		// If is visible, while the drain is below limit, turn off the boost button.
		if (current && pStaminaBelowBoostLimit) {
			this.boostButtonGlow.SetBool(BOOST_TRIGGER_ISVISIBLE, false);
		
		// When gage has been reset, then activate the boost button, once "fullsweep" is over.
		} else if (!current && pStaminaOverBoostLimit) {
			// The gauge resets before the button is shown. The sound plays at the button's world
			// position.
			this.boostGageMeter.ResetBoostGage();
			this.boostButtonGlow.SetBool(BOOST_TRIGGER_ISVISIBLE, true);
			soundBoostVisiblePool.PlayEffectAt(this.buttonBoost.transform.position);
		}

        // Turn visible automatically if stuck to below range.
        if (boostButtonGlow.GetBool(BOOST_TRIGGER_ISVISIBLE) && boostGageMeter.progress <= -1f) {
            // Progress at or below -1 counts as stuck. The flag is read again here, so a value
            // just set true above counts.
            boostGageMeter.ResetBoostGage();
        }
	}

	/// <summary>
	/// Utility method.
	/// Converts a value to an angle for rotating the needle.
	/// </summary>
	private float SweetSpotToAngle(float pSweetspot) {
		return -SWEETSPOT_NEEDLE_MAX_ROTATION * pSweetspot;
	}

	/// <summary>
	/// Updates the boost area.
	/// </summary>
	/// <param name="pNewSweetSpot">[0,1] New end. The start will be carried accordingly.</param>
	private void UpdateBoostArea(float pNewSweetSpot) {
		// Ensure the end is not surpassing the new sweet spot.
		meterArea.end = Mathf.Min(pNewSweetSpot, meterArea.end);
		// Then ensure that the start is not surpassing the possible new end.
		meterArea.start = Mathf.Min(meterArea.end, meterArea.start);

		// Move area up if necessary.
		if (pNewSweetSpot > meterArea.end) {
			// Example: start 0.2, end 0.6, sweet spot 0.9. The clamps keep 0.2..0.6, then adding
			// 0.3 gives 0.5..0.9 at the same width. With sweet spot 0.4 the area becomes 0.2..0.4.
			var add = pNewSweetSpot - meterArea.end;

			this.meterArea.start += add;
			this.meterArea.end += add;
		}
	}

	public void SetStaminaBar(float pPercentage){
		this.staminaBar.SetNormalizedProgress(pPercentage);
	}

	protected override void OnViewEnabled() {
		// The boost area shrinks to zero width every time the HUD is enabled.
		meterArea.start = 0f;
		meterArea.end = 0f;
		UpdateExtraLives();
	}

	internal void UpdateExtraLives() {
		// The balance is cast to int, so any fractional part is dropped before display.
		int currentStock = (int)Unibiller.GetCurrencyBalance(Store.ID_EXTRA_LIVES);
		this.extraLivesText.text = string.Format("x{0}", currentStock);
	}

	protected override void OnViewDisabled() {
		
	}

	protected override void UpdateView() {
		// Advances the queued chain steps once per view update.
		this._chain.Update();
	}
}
