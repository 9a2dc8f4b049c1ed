// Stand-in for the Unibill billing plug-in: the kinds of purchasable item.
public enum PurchaseType
{
	Consumable,
	NonConsumable
}
