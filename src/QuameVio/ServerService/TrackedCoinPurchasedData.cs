/*
 * Records one coin purchase: the coin amount, the store SKU and the purchase time in UTC ticks. An
 * empty SKU marks an entry as a placeholder default, which IsDefault reports.
 */
using System;
using UnityEngine;

namespace QuameVio.ServerService
{
    [Serializable]
    /// <summary>
    /// Representative data class for all coin purchased that represent one coin purchase
    /// </summary>
    public class TrackedCoinPurchasedData
    {
        private int m_coinAmount;
        private string m_sku = string.Empty;
        /// <summary>
        /// A new instance takes the UTC time of its construction as ticks. The three-argument
        /// constructor then overwrites it with the value passed in.
        /// </summary>
        private long m_purchaseTime = DateTime.UtcNow.Ticks;

        public TrackedCoinPurchasedData()
        {

        }

        /// <summary>
        /// Keeps the original's PurchaseTime instead of stamping the copy with the current time.
        /// </summary>
        public TrackedCoinPurchasedData(TrackedCoinPurchasedData myClone)
            : this(
            myClone.CoinAmount,
            myClone.Sku,
            myClone.PurchaseTime
            )
        {
        }

        public TrackedCoinPurchasedData(
            int coinAmount,
            string sku,
            long purchaseTime
            )
        {
            CoinAmount = coinAmount;
            Sku = sku;
            PurchaseTime = purchaseTime;
        }

        public int CoinAmount
        {
            get { return m_coinAmount; }
            set { m_coinAmount = value; }
        }

        public string Sku
        {
            get { return m_sku; }
            set { m_sku = value; }
        }

        public long PurchaseTime
        {
            get { return m_purchaseTime; }
            set { m_purchaseTime = value; }
        }

        //If the data indicated its soft default entry
        public bool IsDefault
        {
            get
            {
                // True for a null or empty SKU, which includes every instance made with the
                // parameterless constructor.
                return string.IsNullOrEmpty(Sku)
                    ? true
                    : false;
            }
        }

        public override string ToString()
        {
            return string.Format(
                "[TrackedCoinPurchasedData: CoinAmount={0}, Sku={1}, PurchaseTime={2}]",
                CoinAmount,
                Sku,
                PurchaseTime
                );
        }
    }
}
