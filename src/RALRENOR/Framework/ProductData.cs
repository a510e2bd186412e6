namespace RALRENOR.Framework
{
	/// <summary>
	/// Store details of one product, as the purchase service reports them.
	/// </summary>
	public class ProductData
	{
		public ProductData(string productId, string formattedPrice, string price, string title, string description, string countryCode, string currencyCode)
		{
			ProductId = productId;
			FormattedPrice = formattedPrice;
			Price = price;
			Title = title;
			Description = description;
			CountryCode = countryCode;
			CurrencyCode = currencyCode;
		}

		public string ProductId { get; private set; }
		public string FormattedPrice { get; private set; }
		public string Price { get; private set; }
		public string Title { get; private set; }
		public string Description { get; private set; }
		public string CountryCode { get; private set; }
		public string CurrencyCode { get; private set; }
	}
}
