/*
 * Coin purchase types; NONE is the only value defined.
 */
namespace QuameVio.PacPop
{
    public enum CoinPurchaseTypesEnum
    {
        NONE,
    }
}
