namespace RALRENOR.Framework
{
	/// <summary>
	/// One product of the store, as the purchase service reports it.
	/// </summary>
	public class ProductData
	{
		public ProductData(string productId, string formattedPrice, string price, string title, string description, string countryCode, string currencyCode)
		{
		}
	}
}
