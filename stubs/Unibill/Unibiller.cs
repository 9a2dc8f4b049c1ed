// Stand-in for the Unibill billing plug-in: the billing facade. Billing is not rebuilt: nothing is paid, balances are 0 and purchases fail.
using System;
using System.Collections.Generic;

public static class Unibiller
{
	private static readonly PurchasableItem[] _items = new PurchasableItem[] {
		new PurchasableItem("se.renvatra.savearhino.companionlevel1", PurchaseType.NonConsumable),
		new PurchasableItem("se.renvatra.savearhino.companionlevel2", PurchaseType.NonConsumable),
		new PurchasableItem("se.renvatra.savearhino.companionlevel3", PurchaseType.NonConsumable),
		new PurchasableItem("se.renvatra.savearhino.companionlevel4", PurchaseType.NonConsumable),
		new PurchasableItem("se.renvatra.savearhino.extralifepack", PurchaseType.Consumable)
	};

	private static readonly Dictionary<string, decimal> _balances = new Dictionary<string, decimal>();

	public static event Action<UnibillState> onBillerReady;
	public static event Action<PurchasableItem> onPurchaseComplete;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<PurchasableItem> onPurchaseRefunded;
	public static event Action<bool> onTransactionsRestored;

	public static bool Initialised { get; private set; }

	public static PurchasableItem[] AllPurchasableItems
	{
		get { return _items; }
	}

	public static Unibill.UnibillError[] Errors
	{
		get { return new Unibill.UnibillError[0]; }
	}

	public static void Initialise()
	{
		Initialised = true;
		if (onBillerReady != null) onBillerReady(UnibillState.SUCCESS);
	}

	public static PurchasableItem GetPurchasableItemById(string pPurchasableId)
	{
		return Array.Find(_items, p => p.Id == pPurchasableId);
	}

	public static void initiatePurchase(string pPurchasableId, string pDeveloperPayload = "")
	{
		if (onPurchaseFailed != null) onPurchaseFailed(GetPurchasableItemById(pPurchasableId));
	}

	/// <summary>
	/// Reports false at once without contacting any store, whereas the real plug-in asks the
	/// platform store to restore purchases first.
	/// </summary>
	public static void restoreTransactions()
	{
		if (onTransactionsRestored != null) onTransactionsRestored(false);
	}

	public static void clearTransactions()
	{
	}

	public static decimal GetCurrencyBalance(string pCurrencyId)
	{
		decimal balance;
		_balances.TryGetValue(pCurrencyId, out balance);
		return balance;
	}

	public static bool DebitBalance(string pCurrencyId, decimal pAmount)
	{
		decimal balance = GetCurrencyBalance(pCurrencyId);
		if (balance < pAmount) return false;
		_balances[pCurrencyId] = balance - pAmount;
		return true;
	}

	#region Test
	public static void CreditBalance(string pCurrencyId, decimal pAmount)
	{
		_balances[pCurrencyId] = GetCurrencyBalance(pCurrencyId) + pAmount;
	}

	public static void CompletePurchase(string pPurchasableId)
	{
		if (onPurchaseComplete != null) onPurchaseComplete(GetPurchasableItemById(pPurchasableId));
	}

	public static void Reset()
	{
		_balances.Clear();
		onBillerReady = null;
		onPurchaseComplete = null;
		onPurchaseCancelled = null;
		onPurchaseFailed = null;
		onPurchaseRefunded = null;
		onTransactionsRestored = null;
		Initialised = false;
	}
	#endregion
}
