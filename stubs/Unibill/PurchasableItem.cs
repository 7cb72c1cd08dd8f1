// Stand-in for Unibill's PurchasableItem, PurchaseType and UnibillState: billing is not rebuilt.

//! How an item is bought: again and again, or once for good.
internal enum PurchaseType
{
	Consumable,
	NonConsumable,
}

//! What Unibiller.onBillerReady reports.
public enum UnibillState
{
	SUCCESS,
	CRITICAL_ERROR,
}

//! One item of the store inventory.
public class PurchasableItem
{
	public string Id { get; private set; }
	internal PurchaseType PurchaseType { get; private set; }
	public string localizedPriceString { get; private set; }

	internal PurchasableItem(string inId, PurchaseType inType, string inPrice)
	{
		Id = inId;
		PurchaseType = inType;
		localizedPriceString = inPrice;
	}
}
