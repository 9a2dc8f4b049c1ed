/*
 * Exercises the donation screen: the step slider, its previews and the Donate button's enabled
 * state. It also covers the purchase paths. Donating, buying a life or restoring ends in the
 * network error state, while a purchase completed through Unibiller.CompletePurchase raises and
 * saves the level.
 */
using UnityEngine;
using Xunit;

public class DonationTests
{
	private static ViewDonate view
	{
		get { return TestGame.session.viewManager.GetView<ViewDonate>(); }
	}

	/// <summary>
	/// The held level is set before the tap, so the screen reads it as it opens and the slider
	/// starts at that level's step.
	/// </summary>
	private static GameHost EnterDonation(DonationLevel pHeld = DonationLevel.NO_DONATION)
	{
		GameHost host = TestGame.Start();
		host.WaitFor("StateMenu");
		TestGame.session.donationHandler.donationLevel = pHeld;
		host.Run("tap ButtonMakeDonation");
		host.WaitFor("StateDonation");
		host.Wait(0.1f);
		return host;
	}

	private static T Part<T>(string pName, View pView = null) where T : Component
	{
		// Array.Find gives null instead of throwing when no child has the name, so Text and Shown
		// fail with a null reference on a wrong name.
		return System.Array.Find((pView ?? view).GetComponentsInChildren<T>(true), p => p.name == pName);
	}

	private static string Text(string pName, View pView = null)
	{
		return Part<tk2dTextMesh>(pName, pView).text;
	}

	private static bool Shown(string pPreview)
	{
		return Part<Transform>(pPreview).gameObject.activeSelf;
	}

	[Fact]
	public void TheSliderOffersAHigherLevelAndTheStandInFailsItsPurchase()
	{
		GameHost host = EnterDonation();
		Assert.Equal(0, Part<StepColoredSlider>("DonationSlider").currentStep);
		Assert.Equal("Move the slider to choose how you want to help.", Text("DescriptionText"));
		Assert.Equal("N/A", Text("xNumber"));
		Assert.False(Shown("PreviewGuard"));
		Assert.False(Part<BoxCollider>("DonateButton").enabled);
		Assert.Equal(Color.gray, Part<tk2dSprite>("DonateButton").color);

		// Example: a drag to x 520 settles on step 2. That enables Donate and shows the second
		// oxpecker preview but not the rhino baby.
		host.Run("drag DonationSlider 520 300");
		Assert.Equal(2, Part<StepColoredSlider>("DonationSlider").currentStep);
		Assert.Equal("Oxpeckers join the animals and keep their skin free of ticks.", Text("DescriptionText"));
		Assert.Equal("Price: N/A", Text("PriceText"));
		Assert.True(Shown("PreviewOxpecker2"));
		Assert.False(Shown("PreviewRhinoBaby"));
		Assert.True(Part<BoxCollider>("DonateButton").enabled);

		// With no store reply the purchase ends in the network error view. Half a second later the
		// overlay is hidden and the donation level is unchanged.
		host.Run("tap DonateButton");
		host.WaitFor("StateNetworkError");
		Assert.Equal("Sorry, the purchase failed.\nPlease try again later.", Text("Question", TestGame.session.viewManager.GetView<ViewNetworkError>()));
		host.Wait(0.5f);
		Assert.Equal(View.State.HIDDEN, TestGame.session.viewManager.GetView<ViewOverlay>().state);
		Assert.Equal(DonationLevel.NO_DONATION, TestGame.session.donationHandler.donationLevel);
		host.Run("tap ButtonOK");
		host.WaitFor("StateMenu");
	}

	[Theory]
	[InlineData(100f, 2)]
	[InlineData(580f, 3)]
	[InlineData(900f, 4)]
	public void TheSliderSnapsToStepsAndNotBelowTheHeldLevel(float pScreenX, int pStep)
	{
		GameHost host = EnterDonation(DonationLevel.LEVEL_2);
		Assert.Equal(2, Part<StepColoredSlider>("DonationSlider").currentStep);
		Assert.True(Shown("PreviewOxpecker1"));
		Assert.False(Shown("PreviewRhinoBaby"));
		Assert.False(Part<BoxCollider>("DonateButton").enabled);
		// At the held level's own step the button is disabled, so a tap logs no purchase attempt
		// and the state stays.
		Assert.DoesNotContain("Trying to buy", TestGame.Log(() => host.Run("tap DonateButton")));
		Assert.Equal("StateDonation", TestGame.state);

		host.Run("drag DonationSlider " + pScreenX + " 300");
		Assert.Equal(pStep, Part<StepColoredSlider>("DonationSlider").currentStep);
		// The thumbnail sits 100 units per step, so step 3 puts it at x 300. A drag at x 100 still
		// gives step 2, because the held level is the floor.
		Assert.Equal(100f * pStep, Part<ColoredSliderThumbnail>("Thumbnail").transform.localPosition.x);
		Assert.Equal("text.buy_descriptiontext_" + pStep, Part<Globalizedtk2dTextMesh>("DescriptionText").key);
		Assert.Equal(pStep > 3, Shown("PreviewFlower"));
		Assert.Equal(pStep > 2, Part<BoxCollider>("DonateButton").enabled);
	}

	[Fact]
	public void APurchaseTheStoreCompletesRaisesAndSavesTheDonationLevel()
	{
		GameHost host = EnterDonation();
		host.Run("drag DonationSlider 412 300");
		host.Run("tap DonateButton");
		Unibiller.CompletePurchase(Store.ID_DONATION_LEVEL_1);
		Assert.Equal(DonationLevel.LEVEL_1, TestGame.session.donationHandler.donationLevel);
		// A fresh DonationHandler reads the saved level, so this shows the purchase was persisted
		// and not only kept on the session.
		Assert.Equal(DonationLevel.LEVEL_1, new DonationHandler().donationLevel);
	}

	[Theory]
	[InlineData("BuyLifeButton", "Sorry, the purchase failed.\nPlease try again later.")]
	[InlineData("RestoreTransactionsButton", "Restoration of purchase failed.")]
	public void TheStandInFailsExtraLivesAndRestoring(string pButton, string pMessage)
	{
		GameHost host = EnterDonation();
		host.Run("tap " + pButton);
		host.WaitFor("StateNetworkError");
		Assert.Equal(pMessage, Text("Question", TestGame.session.viewManager.GetView<ViewNetworkError>()));
		// A failed life purchase must leave the currency balance at zero and no saved donation
		// level.
		Assert.Equal(0m, Unibiller.GetCurrencyBalance(Store.ID_EXTRA_LIVES));
		Assert.Equal(DonationLevel.NO_DONATION, new DonationHandler().donationLevel);
	}

	[Fact]
	public void AboutShowsItsViewAndTheBackButtonsReturn()
	{
		GameHost host = EnterDonation();
		host.Run("tap AboutDonationButton");
		host.WaitFor("StateAboutDonation");
		host.Wait(0.5f);
		Assert.True(TestGame.session.viewManager.GetView<ViewAbout>().gameObject.activeSelf);
		host.Run("tap BackButton");
		host.WaitFor("StateDonation");
		host.Run("tap BackButton");
		host.WaitFor("StateMenu");
	}
}
