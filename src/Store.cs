/*
 * Wraps Unibill in-app purchasing for the game. Start attaches handlers to the Unibiller events
 * and then initialises Unibill. Once Unibill reports success, OpenStore finds the UDRunner on the
 * same GameObject and registers this component as the session's store, which is also when session
 * is assigned. Each TryBuy* method stores one shared success callback and hands a product id to
 * TryBuy, which starts the purchase; the outcome arrives later through the purchase and restore
 * handlers. Two one-shot hooks let callers react to the next request and to the next finished
 * transaction.
 */
using UnityEngine;
using System.Text;

#region global useage
using Unibill;
using Unibill.Impl;
using System;
#endregion

/// <summary>
/// Responsible for communicating with platform-dependant stores.
/// Handles In App Purchases.
/// </summary>
public class Store : MonoBehaviour
{
	#region Fields

	/// <summary>
	/// Product ids handed to Unibill for the four donation tiers, one for each TryBuyDonationLevel*
	/// method.
	/// </summary>
	public const string ID_DONATION_LEVEL_1 = "se.renvatra.savearhino.companionlevel1";
	public const string ID_DONATION_LEVEL_2 = "se.renvatra.savearhino.companionlevel2";
	public const string ID_DONATION_LEVEL_3 = "se.renvatra.savearhino.companionlevel3";
	public const string ID_DONATION_LEVEL_4 = "se.renvatra.savearhino.companionlevel4";

	/// <summary>
	/// Product id of the extra-lives pack, used by TryBuyExtraLives and by the Return key in
	/// Update.
	/// </summary>
	public const string ID_PACK_EXTRA_LIVES = "se.renvatra.savearhino.extralifepack";

	/// <summary>
	/// A currency id, not a product: ViewHUD.UpdateExtraLives reads the extra-life balance from
	/// Unibill under this name.
	/// </summary>
	public const string ID_EXTRA_LIVES = "extralife";

	/// <summary>
	/// Assigned only in OpenStore, after a successful initialisation; the failure, refund and
	/// restore handlers all go through it.
	/// </summary>
	private UDAppSession session;
	/// <summary>
	/// One slot shared by every TryBuy* method. Each call overwrites it, and onPurchaseComplete
	/// does not clear it, so it stays set until the next TryBuy* call replaces it.
	/// </summary>
	private Action onSuccessfulPurchase = null;
	/// <summary>
	/// Runs with the restore result on every restore and is never cleared, unlike the two hooks
	/// below.
	/// </summary>
	public Action<bool> onRestoreOptional = null;
	/// <summary>
	/// One-shot hook: TryBuy runs it just before starting a purchase and then sets it to null.
	/// </summary>
	public Action onNextStoreRequest = null;
	/// <summary>
	/// One-shot hook, run and cleared by whichever completion, cancel, failure, refund or restore
	/// callback arrives first.
	/// </summary>
	public Action onNextStoreFinished = null;

	#endregion

	/// <summary>
	/// Wipes Unibill's stored transaction history; Backspace in Update triggers it.
	/// </summary>
	public void ClearTransactions() {
		Debug.Log("Cleared Unibill transaction history.");
		Unibiller.clearTransactions();
	}

	public void PrintAllAvailablePurchases() {
		// Unibill's item list is queried only after initialisation has finished.
		if (!Unibiller.Initialised) {
			Debug.Log("Store has not yet been initialized.");
			return;
		}

		var builder = new System.Text.StringBuilder();

		foreach (var item in Unibiller.AllPurchasableItems) {
			builder.Append(PrintItem(item) + "\n");
		}

		Debug.Log(builder.ToString());
	}

	/// <summary>
	/// Trys to buy extra lives IAP.
	/// </summary>
	/// <param name="pOnSuccess">Sucess. Callback for when extra lives was bought.</param>
	public bool TryBuyExtraLives(Action pOnSuccess) {
		// Overwrites any callback left by an earlier purchase request.
		onSuccessfulPurchase = pOnSuccess;
		return TryBuy(ID_PACK_EXTRA_LIVES);
	}

	/// <summary>Trys to buy donation level one IAP.</summary>
	public bool TryBuyDonationLevelOne(Action pOnSuccess) {
		onSuccessfulPurchase = pOnSuccess;
		return TryBuy(ID_DONATION_LEVEL_1);
	}

	/// <summary>Trys to buy donation level two IAP.</summary>
	public bool TryBuyDonationLevelTwo(Action pOnSuccess) {
		onSuccessfulPurchase = pOnSuccess;
		return TryBuy(ID_DONATION_LEVEL_2);
	}

	/// <summary>Trys to buy donation level three IAP.</summary>
	public bool TryBuyDonationLevelThree(Action pOnSuccess) {
		onSuccessfulPurchase = pOnSuccess;
		return TryBuy(ID_DONATION_LEVEL_3);
	}

	/// <summary>Trys to buy donation level four IAP.</summary>
	public bool TryBuyDonationLevelFour(Action pOnSuccess) {
		onSuccessfulPurchase = pOnSuccess;
		return TryBuy(ID_DONATION_LEVEL_4);
	}

	#region Overrides


	/// <summary>
	/// The handlers are attached before Initialise, so the ready event and all later purchase
	/// events reach this component.
	/// </summary>
	void Start() {
		Unibiller.onPurchaseCancelled += this.onPurchaseCancelled;
		Unibiller.onPurchaseComplete += this.onPurchaseComplete;
		Unibiller.onPurchaseFailed += this.onPurchaseFailed;
		Unibiller.onPurchaseRefunded += this.onPurchaseRefunded;
		Unibiller.onTransactionsRestored += this.onTransactionsRestored;
		Unibiller.onBillerReady += this.onInitialized;
		Unibiller.Initialise();
	}

	void Update() {
		// Return starts an extra-lives purchase without storing a new success callback, so the
		// callback from the last TryBuy* call is the one that runs.
		if (Input.GetKeyDown(KeyCode.Return)) {
			TryBuy(ID_PACK_EXTRA_LIVES);
		}
		if (Input.GetKeyDown(KeyCode.Backspace)) {
			ClearTransactions();
		}
	}

	#endregion

	#region Private Methods

	/// <summary>
	/// Trys to initiate an in-app purchase.
	/// It will most likely popup a window on the next update, showing a purchase transaction.
	/// Callback will eventually be returned.
	/// </summary>
	/// <param name="pItemID">Item ID.</param>
	private bool TryBuy(string pItemID) {
		// Returns true as soon as the request is handed to Unibill; the real result comes later
		// through the onPurchase* handlers.
		Debug.Log(string.Format("Trying to buy {0}.", PrintItem(Unibiller.GetPurchasableItemById(pItemID))));
		
		// The field is cleared even when it was already null, so a hook assigned once runs at most
		// once.
		if (onNextStoreRequest != null) {
			onNextStoreRequest();
		}
		onNextStoreRequest = null;

		Debug.Log("Unibiller initialised? " + Unibiller.Initialised);
		Unibiller.initiatePurchase(pItemID, string.Empty);
		return true;
	}

	/// <summary>
	/// Joins the fields with a tab, or with newlines when pUseMultirow is true. For example, an
	/// item named Pack gives [type], then name: 'Pack', then id, then desc., each separated by that
	/// character.
	/// </summary>
	private string PrintItem(PurchasableItem pItem, bool pUseMultirow = false) {
		char itemSeparator = '\t';
		if (pUseMultirow) {
			itemSeparator = '\n';
		}
		return string.Format(
			"[{0}]{4}name: '{1}',{4}id: '{2}',{4}desc.: '{3}'",
			pItem.PurchaseType,
			pItem.name,
			pItem.Id,
			pItem.description,
			itemSeparator
		);
	}

	#endregion
	#region Callbacks

	private void onPurchaseComplete(PurchasableItem pItem) {
		Debug.Log(string.Format(
			"Purchase of '{0}'\nwas completed.",
			PrintItem(pItem, true)
		));

		// The finished hook runs before the caller's success callback.
		if (onNextStoreFinished != null) {
			onNextStoreFinished();
		}
		onNextStoreFinished = null;

		if (onSuccessfulPurchase != null) {
			onSuccessfulPurchase();
		}
	}
	
	private void onPurchaseCancelled(PurchasableItem pItem) {
		if (onNextStoreFinished != null) {
			onNextStoreFinished();
		}
		onNextStoreFinished = null;
	}

	private void onPurchaseFailed(PurchasableItem pItem) {
		if (onNextStoreFinished != null) {
			onNextStoreFinished();
		}
		onNextStoreFinished = null;

		// Switches the session to an error state; this relies on session having been set by
		// OpenStore.
		session.GotoState(new StateNetworkError("Sorry, the purchase failed.\nPlease try again later."));
	}

	private void onPurchaseRefunded(PurchasableItem pItem) {
		if (onNextStoreFinished != null) {
			onNextStoreFinished();
		}
		onNextStoreFinished = null;

		session.GotoState(new StateNetworkError("Purchase refunded."));
	}

	/// <summary>
	/// Order on restore: the finished hook runs first, then the session update, then the persistent
	/// onRestoreOptional.
	/// </summary>
	private void onTransactionsRestored(bool pRestorationSuccessful) {
		if (onNextStoreFinished != null) {
			onNextStoreFinished();
		}
		onNextStoreFinished = null;

		// Trigger a state update.
		session.OnRestoreTransactions(pRestorationSuccessful);
		if (onRestoreOptional != null) {
			onRestoreOptional(pRestorationSuccessful);
		}
	}

	void onInitialized(UnibillState pResultState) {
		
		// Both success states register the store. CRITICAL_ERROR only logs each Unibill error on
		// its own line, so session.store is never set.
		switch (pResultState) {
		case UnibillState.SUCCESS:
			Debug.Log("Successfully initialized Unibill.");
			OpenStore();
			break;
		case UnibillState.SUCCESS_WITH_ERRORS:
			Debug.LogError("Unibill initialized with SUCCESS_WITH_ERRORS.");
			OpenStore();
			break;
		case UnibillState.CRITICAL_ERROR:
			var builder = new System.Text.StringBuilder();
			foreach (var error in Unibiller.Errors) {
				builder.Append("\n" + error.ToString());
			}
			Debug.LogError("Unibill initialized with CRITICAL_ERROR: " + builder.ToString());
			break;
		}
	}

	private void OpenStore() {
		// Requires a UDRunner on the same GameObject; without one the store logs an error and
		// stays unregistered.
		var runner = gameObject.GetComponent<UDRunner>();
		if(runner == null) {
			Debug.LogError(string.Format("{0} has to be on the same GameObject as UDRunner.", name));
			return;
		}
		session = runner.applicationSession;
		// Setting session.store is the step that makes this store reachable through the session.
		session.store = this;
	}
	#endregion
}
