// Stand-in for the Unibill billing plug-in: an item of the store, known by its id only.
public class PurchasableItem
{
	public PurchasableItem(string pId, PurchaseType pPurchaseType)
	{
		Id = pId;
		PurchaseType = pPurchaseType;
		name = "";
		description = "";
		localizedPriceString = "";
	}

	public string Id { get; private set; }
	public PurchaseType PurchaseType { get; private set; }
	public string name { get; private set; }
	public string description { get; private set; }
	public string localizedPriceString { get; private set; }
}
