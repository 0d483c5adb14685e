/// <summary>
/// Holds one store product or purchase: price and currency strings, product and token ids,
/// signature, Google purchase state, display labels, purchase time, numeric id and price.
/// </summary>
public class Purchases
{
	public string priceWithCurrencyCode = string.Empty;

	public string currencyCode = string.Empty;

	public string productID = string.Empty;

	public string tokenID = string.Empty;

	public string signature = string.Empty;

	public GooglePurchase.GooglePurchaseState purchaseState = GooglePurchase.GooglePurchaseState.created;

	public string priceLbl;

	public string titleLbl;

	public string description;

	public long purchaseTime;

	public int id
	{
		get;
		set;
	}

	public double price
	{
		get;
		set;
	}
}
