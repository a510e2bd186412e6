using UnityEngine;

namespace QuameVio.PacPop
{
	/// <summary>
	/// The bonus-round wave sets; the levels take them in turn.
	/// </summary>
	public class BonusModeDatabase : FullInspector.BaseScriptableObject
	{
		[SerializeField]
		private BonusModeWaveManager[] m_bonusModeSets = new BonusModeWaveManager[0];

		public BonusModeWaveManager GetBonusModeSet(int levelIndex)
		{
			return m_bonusModeSets[Mathf.Abs(levelIndex) % m_bonusModeSets.Length];
		}
	}
}
