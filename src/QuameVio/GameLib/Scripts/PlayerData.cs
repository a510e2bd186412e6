using System.Collections.Generic;

namespace QuameVio.GameLib.Scripts
{
	/// <summary>
	/// The player's saved progress: hearts, levels completed, the challenge event and the
	/// boosters in stock.
	/// </summary>
	public class PlayerData
	{
		private const int MAX_LIFE = 5;

		public static int maxLife
		{
			get { return MAX_LIFE; }
		}

		private int m_life = MAX_LIFE;
		public int life
		{
			get { return m_life; }
			set { m_life = value; }
		}

		private double m_lastLifeReplenished;
		/// <summary>
		/// Unix time in seconds of the last heart refill.
		/// </summary>
		public double lastLifeReplenished
		{
			get { return m_lastLifeReplenished; }
			set { m_lastLifeReplenished = value; }
		}

		private int m_highestLevelCompletedIndex = -1;
		/// <summary>
		/// Zero-based; -1 until the first level is completed.
		/// </summary>
		public int highestLevelCompletedIndex
		{
			get { return m_highestLevelCompletedIndex; }
			set { m_highestLevelCompletedIndex = value; }
		}

		private string m_currentEventNumber = "1";
		/// <summary>
		/// The challenge event the player is in; it names the challenge levels.
		/// </summary>
		public string currentEventNumber
		{
			get { return m_currentEventNumber; }
			set { m_currentEventNumber = value; }
		}

		private Dictionary<int, int> m_inventory = new Dictionary<int, int>();
		/// <summary>
		/// Stock by item id.
		/// </summary>
		public Dictionary<int, int> inventory
		{
			get { return m_inventory; }
			set { m_inventory = value; }
		}

		public int GetInventoryQuantity(int itemId)
		{
			int quantity;
			m_inventory.TryGetValue(itemId, out quantity);
			return quantity;
		}

		public void AddInventoryQuantity(int itemId, int amount)
		{
			m_inventory[itemId] = GetInventoryQuantity(itemId) + amount;
		}

		/// <summary>
		/// Stock never goes below zero.
		/// </summary>
		public void RemoveInventoryQuantity(int itemId, int amount)
		{
			m_inventory[itemId] = System.Math.Max(0, GetInventoryQuantity(itemId) - amount);
		}
	}
}
