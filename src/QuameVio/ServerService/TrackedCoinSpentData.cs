/*
 * Records one coin spending: the coins spent, the kind of item bought with them, how many, and
 * when, as UTC ticks. An ItemType of NONE marks the entry as a placeholder default.
 */
using System;
using QuameVio.PacPop;
using UnityEngine;

namespace QuameVio.ServerService
{
    [Serializable]
    /// <summary>
    /// Representative data class for coins spent that represents one coin spending
    /// </summary>
    public class TrackedCoinSpentData
    {
        private int m_coinAmount;
        /// <summary>
        /// Starts at the enum's zero value when not set through a constructor, so whether a fresh
        /// instance counts as default depends on which member of CoinPurchaseTypesEnum has that
        /// value.
        /// </summary>
        private CoinPurchaseTypesEnum m_itemType;
        private int m_quantity;
        private long m_purchaseTime = DateTime.UtcNow.Ticks;

        public TrackedCoinSpentData()
        {

        }

        /// <summary>
        /// Copies all four values, keeping the original's PurchaseTime rather than the current
        /// time.
        /// </summary>
        public TrackedCoinSpentData(TrackedCoinSpentData myClone)
            : this(
            myClone.CoinAmount,
            myClone.ItemType,
            myClone.Quantity,
            myClone.PurchaseTime
            )
        {
        }

        /// <summary>
        /// Quantity and CoinAmount are stored as given, with no check for zero or negative values,
        /// and purchaseTime replaces the construction-time stamp.
        /// </summary>
        public TrackedCoinSpentData(
            int coinAmount,
            CoinPurchaseTypesEnum itemType,
            int quantity,
            long purchaseTime
            )
        {
            CoinAmount = coinAmount;
            ItemType = itemType;
            Quantity = quantity;
            PurchaseTime = purchaseTime;
        }

        public int CoinAmount
        {
            get { return m_coinAmount; }
            set { m_coinAmount = value; }
        }

        public CoinPurchaseTypesEnum ItemType
        {
            get { return m_itemType; }
            set { m_itemType = value; }
        }

        public int Quantity
        {
            get { return m_quantity; }
            set { m_quantity = value; }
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
                // Only ItemType decides this. The coin amount and quantity are ignored.
                return ItemType == CoinPurchaseTypesEnum.NONE
                    ? true
                    : false;
            }
        }

        public override string ToString()
        {
            return string.Format(
                "[TrackedCoinSpentData: CoinAmount={0}, ItemType={1}, Quantity={2}, PurchaseTime={3}]",
                CoinAmount,
                ItemType,
                Quantity,
                PurchaseTime
                );
        }
    }
}
