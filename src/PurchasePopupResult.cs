/// <summary>
/// Holds the details of one purchase as plain settable properties, with no checks between them; a
/// default-built instance keeps the preset field values, zero coins and false validation, while the
/// full constructor overwrites all of them.
/// </summary>
public class PurchasePopupResult
{
    private int m_coinsGiven;
    private bool m_isValidated;

    private string m_itemBought = "com.test.item"; // this is the SKU.
    private string m_formattedPrice = "$1.00";
    /// <summary>
    /// The amount is kept as text, so nothing here parses it or matches it against FormattedPrice.
    /// </summary>
    private string m_currencySpent = "1.00";
    private string m_transactionId = "test_1234";
    private string m_countryCode = "USA";
    private string m_currencyCode = "USD";

    /// <summary>
    /// Leaves every field at its preset value.
    /// </summary>
    public PurchasePopupResult()
    {

    }

    /// <summary>
    /// Assigns through the properties; null or empty arguments are stored unchanged.
    /// </summary>
    public PurchasePopupResult(string itemBought, int coinsGiven, string currencySpent, string formattedPrice, string transactionId, string countryCode, string currenyCode, bool isValidated)
    {
        this.ItemBought = itemBought;
        this.CoinsGiven = coinsGiven;
        this.CurrencySpent = currencySpent;
        this.FormattedPrice = formattedPrice;
        this.TransactionId = transactionId;
        this.CountryCode = countryCode;
        this.CurrencyCode = currenyCode;
        this.IsValidated = isValidated;
    }

    public string ItemBought
    {
        get { return m_itemBought; }
        set { m_itemBought = value; }
    }

	public int CoinsGiven
    {
        get { return m_coinsGiven; }
        set { m_coinsGiven = value; }
    }

    public string FormattedPrice
    {
        get { return m_formattedPrice; }
        set { m_formattedPrice = value; }
    }

    public string CurrencySpent
    {
        get { return m_currencySpent; }
        set { m_currencySpent = value; }
    }

    public string TransactionId
    {
        get { return m_transactionId; }
        set { m_transactionId = value; }
    }

    public string CountryCode
    {
        get { return m_countryCode; }
        set { m_countryCode = value; }
    }

	public string CurrencyCode
    {
        get { return m_currencyCode; }
        set { m_currencyCode = value; }
    }

    /// <summary>
    /// Starts false and changes only when a caller sets it or passes it to the constructor.
    /// </summary>
    public bool IsValidated
    {
        get { return m_isValidated; }
        set { m_isValidated = value; }
    }
}
