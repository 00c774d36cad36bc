// Stand-in for Unibill's PurchasableItem: the id of a store item.
public class PurchasableItem
{
	public string Id;
}
