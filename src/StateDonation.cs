/*
 * Donation and store screen. Begin shows the donate view, hooks each animal to the donation
 * handler, wires buttons and store callbacks, fills in the extra-life price and refreshes the
 * slider. UpdateSlider keeps the slider at or above the owned level and updates texts, previews,
 * price and the donate button for the chosen level. Purchases go through session.store, with
 * callbacks that bring an overlay in on the store request and out when it finishes. A successful
 * donation sets and saves the level, then refreshes the slider.
 */
using Hello.Dependency;
using System.Collections.Generic;
using UnityEngine;

public class StateDonation : UDBaseState
{
    const string DONATION_KEY = "button.donate";

    const string DONATION_URL = "https://charity.example/get-involved/donations/donate/";

    ViewDonate donateView;
    ViewOverlay overlayView;

    bool restoringTransactions = false;

    /// <summary>
    /// Whether the donate button is currently shown enabled; SetDonateButtonActive changes the
    /// button only when its argument differs from this.
    /// </summary>
    bool isDonateButtonActive = true;

    public override void Begin()
    {
        overlayView = viewManager.GetView<ViewOverlay>();

        viewManager.SetShowingViews(new View[]
            {         
                donateView = viewManager.GetView<ViewDonate>()
            });

        foreach (var animal in donateView.animals)
        {
            animal.Initialize(session.donationHandler);
        }

        donateView.backButton.onClicked = GotoStartMenu;
        donateView.aboutDonationButton.onClicked = GotoAboutDonation;

        donateView.donateSlider.onChange = UpdateSlider;

        // The restore handler clears itself after one use and reports either outcome through the
        // network error state's message.
        session.store.onRestoreOptional = (bool success) =>
        {
            session.GotoState(new StateNetworkError("Restoration of purchase " + ( success ? "was successful" : "failed") + "."));
            session.store.onRestoreOptional = null;
        };

        donateView.restoreTransactionsButton.onClicked = () =>
        {
            // Overlay callbacks are set just before each store request, so the overlay covers the
            // screen while the request is pending.
            session.store.onNextStoreRequest = () =>
            {
                overlayView.TransitionIn();
            };
            session.store.onNextStoreFinished = () =>
            {
                overlayView.TransitionOut();
            };
            Unibiller.restoreTransactions();
        };

        donateView.donateButton.onClicked = BuyDonationLevel;
        donateView.buyLifeButton.onClicked = BuyExtraLives;
        

        var localizedPrice = Unibiller.GetPurchasableItemById("se.renvatra.savearhino.extralifepack").localizedPriceString;
        // A missing or empty price from the store is shown as N/A.
        if (string.IsNullOrEmpty(localizedPrice))
        {
            localizedPrice = "N/A";
        }
        Debug.Log("Lifeprice: " + localizedPrice);
        donateView.localizedLifePriceText.text =  localizedPrice;

        // Called once directly so texts and previews match the saved level before the slider is
        // touched.
        UpdateSlider(donateView.donateSlider);
    }

    void UpdateSlider(ColoredSlider pSlider)
    {
        // The owned level is the slider's lower bound: minStep stops selection below it, and Max
        // keeps the shown level at least that high.
        var activeLevel = (int)session.donationHandler.donationLevel;


        donateView.donateSlider.minStep = activeLevel;

        // Example: owned level 1 and slider at 3 give level 3, which shows the guard, both
        // oxpeckers and both babies but not the flower; the donate button is enabled because 3
        // differs from 1.
        var level = Mathf.Max(activeLevel, donateView.donateSlider.currentStep);

        // Text keys are built from the level number and validated again so the localized strings
        // refresh.
        donateView.descriptionText.key = string.Format("text.buy_descriptiontext_{0}", level);
        donateView.priceText.key  = string.Format("text.buy_pricetext_{0}", level);

        donateView.descriptionText.Validate();
        donateView.priceText.Validate();

        donateView.previewGuard.SetActive(level > 0);
        donateView.previewOxpecker1.SetActive(level > 1);
        donateView.previewOxpecker2.SetActive(level > 1);
        donateView.previewRhinoBaby.SetActive(level > 2);
        donateView.previewElephantBaby.SetActive(level > 2);
        donateView.previewFlower.SetActive(level > 3);

        // A price is shown only for levels above the owned one; otherwise the price text is
        // emptied.
        if (level > activeLevel)
        {
            string localizedPriceString = null;
            
            if (level == (int)DonationLevel.NO_DONATION)
			{
                localizedPriceString = "EMPTY";
			}

            if (level == (int)DonationLevel.LEVEL_1)
            {
                localizedPriceString = Unibiller.GetPurchasableItemById("se.renvatra.savearhino.companionlevel1").localizedPriceString;
            }
            else if (level == (int)DonationLevel.LEVEL_2)
            {
                localizedPriceString = Unibiller.GetPurchasableItemById("se.renvatra.savearhino.companionlevel2").localizedPriceString;
            }
            else if (level == (int)DonationLevel.LEVEL_3)
            {
                localizedPriceString = Unibiller.GetPurchasableItemById("se.renvatra.savearhino.companionlevel3").localizedPriceString;
            }       
            else if (level == (int)DonationLevel.LEVEL_4)
            {
                localizedPriceString = Unibiller.GetPurchasableItemById("se.renvatra.savearhino.companionlevel4").localizedPriceString;
            }

            // A missing price becomes " N/A", the EMPTY marker becomes an empty string, and a real
            // price gets a leading space.
            if (string.IsNullOrEmpty(localizedPriceString))
            {
                localizedPriceString += " N/A";
            }
            else if(localizedPriceString == "EMPTY")
			{
                localizedPriceString = string.Empty;
			}
            else
			{
                localizedPriceString = " " + localizedPriceString;
			}

            donateView.localizedPriceText.text +=   localizedPriceString;
        }
        else
        {
            donateView.localizedPriceText.text = string.Empty;
        }

        // The donate button is disabled when the chosen level equals the owned one, since there is
        // nothing to buy.
        if (level == activeLevel )
        {
            if (isDonateButtonActive)
            {
                SetDonateButtonActive(false); 
            }
        }
        else
        {
            if (!isDonateButtonActive)
            {   
                SetDonateButtonActive(true);    
            }
        }
    }

    void BuyExtraLives()
    {
        session.store.onNextStoreRequest = () =>
        {
            overlayView.TransitionIn();
        };
        session.store.onNextStoreFinished = () =>
        {
            overlayView.TransitionOut();
        };
        session.store.TryBuyExtraLives(() =>
            {
                Debug.Log("Extra lives: " + Unibiller.GetCurrencyBalance("extralife"));
            });
    }

    void BuyDonationLevel()
    {
        session.store.onNextStoreRequest = () =>
        {
            overlayView.TransitionIn();
        };
        session.store.onNextStoreFinished = () =>
        {
            overlayView.TransitionOut();
        };

        // The slider step is read at click time and captured by the callbacks, so the level set on
        // success is the one selected when buying; steps outside LEVEL_1 to LEVEL_4 buy nothing.
        DonationLevel currentLevel = (DonationLevel)(donateView.donateSlider.currentStep);
        
        switch (currentLevel)
        {
            case DonationLevel.LEVEL_1:
                session.store.TryBuyDonationLevelOne(() =>
                    {
                        SetDonationLevel(currentLevel);
                        // The level is set and persisted, then the slider is refreshed so minStep
                        // moves up to the purchased level.
                        session.donationHandler.Save();
                        UpdateSlider(donateView.donateSlider);
                    });
                break;
            case DonationLevel.LEVEL_2:
                session.store.TryBuyDonationLevelTwo(() =>
                    {
                        SetDonationLevel(currentLevel);
                        session.donationHandler.Save();
                        UpdateSlider(donateView.donateSlider);
                    });
                break;
            case DonationLevel.LEVEL_3:
                session.store.TryBuyDonationLevelThree(() =>
                    {
                        SetDonationLevel(currentLevel);
                        session.donationHandler.Save();
                        UpdateSlider(donateView.donateSlider);
                    });
                break;
            case DonationLevel.LEVEL_4:
                session.store.TryBuyDonationLevelFour(() =>
                    {
                        SetDonationLevel(currentLevel);
                        session.donationHandler.Save();
                        UpdateSlider(donateView.donateSlider);
                    });
                break;
        }
    }

    void SetDonationLevel(DonationLevel pDonationLevel)
    {
        session.donationHandler.donationLevel = pDonationLevel;
    }

    void SetDonateButtonActive(bool pActive)
    {
        // The button's first color is cached on first use, detected by donateColor still being the
        // default, so later enabling can restore it.
        if (donateView.donateColor == default(Color))
        {
            donateView.donateColor = donateView.donateButton.GetComponent<tk2dSprite>().color;
        }

        if (isDonateButtonActive != pActive)
        {
            // Disabled means a gray sprite and gray texts plus a disabled collider, so clicks stop
            // registering.
            donateView.donateButton.GetComponent<tk2dSprite>().color = pActive ? donateView.donateColor : Color.gray;
            foreach (var text in donateView.donateButton.GetComponentsInChildren<tk2dTextMesh>())
            {
                text.color = pActive ? donateView.donateColor : Color.gray;
            }
            donateView.donateButton.collider.enabled = pActive;

            // The flag flips only inside the changed branch, which keeps it equal to pActive.
            isDonateButtonActive = !isDonateButtonActive;
        }
    }

    void GotoAboutDonation()
    {    
        session.GotoState(new StateAboutDonation());
    }

    void GotoStartMenu()
    {     
        session.GotoState(new StateMenuSetup());
    }

    public override void End()
    {

    }

    public override void Update()
    {

    }
        
    /// <summary>
    /// Also needs the Unibill dependency, since prices and purchases come from Unibiller.
    /// </summary>
    public override IList<IDependency> GetDependencies()
    {
        return new IDependency[]
            {
                new GamePoolsDependency(),
                new GUIDependency(session),
                new UnibillDependency(session)
            };
    }
}
