/*
 * Holds the rewards shown on one challenge-mode page of the level complete dialog: per-type
 * amounts for in-game and pre-game boosters, coin and extra-heart counts, and string table IDs for
 * the page's name and description. It has no logic of its own. Callers either pass every value to
 * the full constructor or build an empty instance and fill it through the read-write properties.
 */
using BubbleShooter2;
using SimpleJSON;
using System.Collections.Generic;
using QuameVio.Constants;
using QuameVio.ServerService;
using UnityEngine;
using Utils.Json;

namespace QuameVio.PacPop
{
    // Data needed to display rewards for challenge mode at level complete dialog.
    // This structure represents one such rewards page display data.
    public class ChallengeModeRewardData
    {
        // Game Boosters.
        private Dictionary<BoosterType.EditorBoosterTypesInGame, int> m_inGameBoosterAmounts;

        // Pre-game Boosters.
        private Dictionary<BoosterType.EditorBoosterTypesPreGame, int> m_preGameBoosterAmounts;

        // Coins Unlocked.
        private int m_coinsAmount;

        // Extra Hearts Unlocked.
        private int m_extraHeartsAmount;

        // Display Name string table ID for this reward. The name is usually representative
        // of the award and matches the corresponding challenge number.
        private string m_displayNameStringTableId;

        /// <summary>
        /// String table ID for the reward's description text, set alongside the display name ID.
        /// </summary>
        private string m_descriptionStringTableId;


        /// <summary>
        /// Leaves both dictionaries and both string IDs null and the coin and heart amounts at
        /// zero, so a reader must check for null before looking up booster amounts.
        /// </summary>
        public ChallengeModeRewardData()
        {
        }

        /// <summary>
        /// Stores the two dictionaries by reference, so later changes the caller makes to them show
        /// up in this reward.
        /// </summary>
        public ChallengeModeRewardData(Dictionary<BoosterType.EditorBoosterTypesInGame, int> inGameBoosterAmounts,
            Dictionary<BoosterType.EditorBoosterTypesPreGame, int> preGameBoosterAmounts,
            string displayNameStringTableId,
            string descriptionStringTableId,
            int extraHeartsAmount,
            int coinsAmount)
        {
            m_inGameBoosterAmounts = inGameBoosterAmounts;
            m_preGameBoosterAmounts = preGameBoosterAmounts;
            m_displayNameStringTableId = displayNameStringTableId;
            m_descriptionStringTableId = descriptionStringTableId;
            m_extraHeartsAmount = extraHeartsAmount; ;
            m_coinsAmount = coinsAmount;
        }

        /// <summary>
        /// The getter and setter pass the dictionary through unchanged, and a booster type missing
        /// from it has no entry rather than a zero amount.
        /// </summary>
        public Dictionary<BoosterType.EditorBoosterTypesInGame, int> inGameBoosterAmounts
        {
            get { return m_inGameBoosterAmounts; }
            set { m_inGameBoosterAmounts = value; }
        }

        public Dictionary<BoosterType.EditorBoosterTypesPreGame, int> preGameBoosterAmounts
        {
            get { return m_preGameBoosterAmounts; }
            set { m_preGameBoosterAmounts = value; }
        }

        public string displayNameStringTableId
        {
            get { return m_displayNameStringTableId; }
            set { m_displayNameStringTableId = value; }
        }

        public string descriptionStringTableId
        {
            get { return m_descriptionStringTableId; }
            set { m_descriptionStringTableId = value; }
        }

        public int extraHeartsAmount
        {
            get { return m_extraHeartsAmount; }
            set { m_extraHeartsAmount = value; }
        }

        public int coinsAmount
        {
            get { return m_coinsAmount; }
            set { m_coinsAmount = value; }
        }
    }
}
