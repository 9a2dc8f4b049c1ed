using UnityEngine;
using Hello.Validation;

/// <summary>
/// Donation screen: binds buttons, slider, price texts and reward previews. The enable and disable
/// hooks do nothing.
/// </summary>
public class ViewDonate : View {
	/// <summary>
	/// Collected from the whole scene, not from this view's hierarchy, each time the view is
	/// validated.
	/// </summary>
	internal DonationAffectedObject[] animals = null;

	internal UDButton backButton;
	internal UDButton donateButton;
	internal UDButton aboutDonationButton;
	internal Globalizedtk2dTextMesh aboutDonationButtonText;
	internal tk2dTextMesh aboutDonationButtonUnderline;
	internal UDButton buyLifeButton;
	internal UDButton restoreTransactionsButton;

	/// <summary>
	/// The donation slider (To set the amount of donated stars).
	/// </summary>
	internal StepColoredSlider donateSlider;
	/// <summary>
	/// Filler text to replace by the game. Prior to showing up.
	/// </summary>
	internal Globalizedtk2dTextMesh descriptionText;
	/// <summary>
	/// Price text. Contains placeholders for {0} which obviously refers to the price no. 
	/// </summary>
	internal Globalizedtk2dTextMesh priceText;
	/// <summary>
	/// Actual price text based on slider's donation value. 
	/// </summary>
	internal tk2dTextMesh localizedPriceText;
	/// <summary>
	/// Price text related to the purchase of life packs. I.e. 'x7' besides the extra life icon.
	/// </summary>
	internal tk2dTextMesh localizedLifePriceText;

	internal UnityEngine.GameObject previewOxpecker1;
	internal UnityEngine.GameObject previewOxpecker2;
	internal UnityEngine.GameObject previewGuard;
	internal UnityEngine.GameObject previewFlower;
	internal UnityEngine.GameObject previewRhinoBaby;
	internal UnityEngine.GameObject previewElephantBaby;

	public Color donateColor;

	protected override void OnValidateView(Hello.Validation.ValidationResultHandler pResultHandler) {
		this.backButton = GetElement<UDButton>("*/BackButton");

		this.donateButton = 	GetElement<UDButton>("*/DonateButton");
		this.buyLifeButton = 	GetElement<UDButton>("*/BuyLifeButton");

		this.restoreTransactionsButton = GetElement<UDButton>("*/RestoreTransactionsButton");
		
		this.aboutDonationButton = GetElement<UDButton>("*/AboutDonationButton");
		this.aboutDonationButtonText = GetElement<Globalizedtk2dTextMesh>("*/AboutDonationButton/Text");
		this.aboutDonationButtonUnderline = GetElement<tk2dTextMesh>("*/AboutDonationButton/Underline");

		this.donateSlider = GetElement<StepColoredSlider>("*/DonationSlider");

		this.descriptionText = GetElement<Globalizedtk2dTextMesh>("*/DescriptionText");

		this.priceText = 			GetElement<Globalizedtk2dTextMesh>("*/PriceText");
		this.localizedPriceText = 	GetElement<tk2dTextMesh>("*/PriceText");
		this.localizedLifePriceText =GetElement<tk2dTextMesh>("*/xNumber");

		// Each preview is looked up as a Transform and stored as its GameObject.
		this.previewOxpecker1 = GetElement<Transform>("*/PreviewOxpecker1").gameObject;
		this.previewOxpecker2 = GetElement<Transform>("*/PreviewOxpecker2").gameObject;
		this.previewGuard = GetElement<Transform>("*/PreviewGuard").gameObject;
		this.previewFlower = GetElement<Transform>("*/PreviewFlower").gameObject;
		this.previewRhinoBaby = GetElement<Transform>("*/PreviewRhinoBaby").gameObject;
		this.previewElephantBaby = GetElement<Transform>("*/PreviewElephantBaby").gameObject;

		// FindObjectsOfType returns only active objects, so inactive DonationAffectedObjects are
		// left out of animals.
		this.animals = FindObjectsOfType<DonationAffectedObject>();
	}
	
	protected override void OnViewEnabled() {}
	protected override void OnViewDisabled() {}
}
