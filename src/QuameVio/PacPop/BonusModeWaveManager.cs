using System;
using System.Collections.Generic;
using QuameVio.BubbleShooter;
using UnityEngine;

namespace QuameVio.PacPop
{
	/// <summary>
	/// Runs the waves of the bonus round one after the other. A wave places its ghosts and sends its
	/// pacman along a path lined with pellets; it ends cleared when every ghost is eaten, or not
	/// cleared when the pacman reaches the end of the path. Eaten ghosts score 200, doubled for each
	/// further ghost in the same combo. A thrown pellet that stops without having eaten a ghost is a
	/// miss. After the last wave, or once the last pellet has been thrown and has stopped, the bonus
	/// mode ends and its tally is shown.
	/// </summary>
	public class BonusModeWaveManager : MonoBehaviour
	{
		[SerializeField]
		private BonusModeWave[] m_waves = new BonusModeWave[0];
		[SerializeField]
		private GameObject m_pelletOnBoardPrefab;
		[SerializeField]
		private int m_pelletsOnPath = 8;
		[SerializeField]
		private int m_ghostScore = 200;

		private BonusModeLauncher m_bonusModeLauncher;
		private List<PacBonusGhost> m_ghosts = new List<PacBonusGhost>();
		private List<GameObject> m_pelletsOnBoard = new List<GameObject>();
		private BonusPacman m_pacman;
		private int m_waveIndex;
		private int m_combo;
		private BubbleLauncher m_bubbleLauncher;
		private bool m_isShotFlying;
		private bool m_isTallyShown;

		public event Action<int, bool> OnWaveEnd;
		public event Action<int> OnWaveStart;

		public BonusModeWave[] Waves
		{
			get { return m_waves; }
		}

		public void ResetComboCounter()
		{
			m_combo = 0;
		}

		private void Awake()
		{
			m_bonusModeLauncher = FindObjectOfType<BonusModeLauncher>();
			m_bubbleLauncher = m_bonusModeLauncher.BubbleShooterAsFood.bubbleLauncher;
			m_bubbleLauncher.BubbleThrownEvent += HandleBubbleThrown;
			m_bubbleLauncher.BubbleStoppedEvent += HandleBubbleStopped;
		}

		private void Start()
		{
			StartWave(0);
		}

		private void OnDestroy()
		{
			m_bubbleLauncher.BubbleThrownEvent -= HandleBubbleThrown;
			m_bubbleLauncher.BubbleStoppedEvent -= HandleBubbleStopped;
		}

		private void Update()
		{
			TryShowTally();
			if (m_pacman == null)
			{
				return;
			}

			if (m_ghosts.Count == 0)
			{
				EndWave(true);
			}
			else if (m_pacman.isAtEnd || m_bonusModeLauncher.isWaveOver)
			{
				EndWave(false);
			}
		}

		private void StartWave(int waveIndex)
		{
			m_waveIndex = waveIndex;
			BonusModeWave wave = m_waves[waveIndex];

			if (OnWaveStart != null)
			{
				OnWaveStart(waveIndex);
			}

			foreach (GameObject ghostPrefab in wave.ghosts)
			{
				GameObject ghostObject = Instantiate(ghostPrefab, ghostPrefab.transform.position, Quaternion.identity);
				PacBonusGhost ghost = ghostObject.GetComponent<PacBonusGhost>();
				ghost.KilledEvent += HandleGhostKilled;
				m_ghosts.Add(ghost);
			}

			m_pacman = PoolManager.GetInstance(wave.pacman.gameObject).GetComponent<BonusPacman>();
			m_pacman.m_pacAttackHUD = m_bonusModeLauncher.PacAttackHUD;
			m_pacman.m_waveCount = waveIndex;
			m_pacman.canMove = true;

			// the pacman eats these on his way
			for (int i = 1; i <= m_pelletsOnPath; i++)
			{
				GameObject pellet = PoolManager.GetInstance(m_pelletOnBoardPrefab);
				pellet.transform.position = m_pacman.GetPoint((float)i / m_pelletsOnPath);
				m_pelletsOnBoard.Add(pellet);
			}

			Debug.Log("Bonus wave " + (waveIndex + 1) + " of " + m_waves.Length + ": " + wave.ghosts.Length + " ghosts");
		}

		private void EndWave(bool clearedAll)
		{
			foreach (PacBonusGhost ghost in m_ghosts)
			{
				ghost.KilledEvent -= HandleGhostKilled;
				Destroy(ghost.gameObject);
			}
			m_ghosts.Clear();

			foreach (GameObject pellet in m_pelletsOnBoard)
			{
				if (pellet.activeSelf)
				{
					PoolManager.PoolObject(pellet);
				}
			}
			m_pelletsOnBoard.Clear();

			PoolManager.PoolObject(m_pacman.gameObject);
			m_pacman = null;

			Debug.Log("Bonus wave " + (m_waveIndex + 1) + (clearedAll ? " cleared" : " ended, ghosts escaped"));
			if (OnWaveEnd != null)
			{
				OnWaveEnd(m_waveIndex, clearedAll);
			}

			if (m_bonusModeLauncher.isBonusModeOver)
			{
				return;
			}

			if (m_waveIndex + 1 < m_waves.Length)
			{
				StartWave(m_waveIndex + 1);
			}
			else
			{
				m_bonusModeLauncher.EndBonusMode();
			}
		}

		private void HandleBubbleThrown(IBubble bubble)
		{
			m_isShotFlying = bubble is BonusModePellet;
		}

		private void HandleBubbleStopped(IBubble bubble)
		{
			BonusModePellet pellet = bubble as BonusModePellet;
			if (pellet == null)
			{
				return;
			}

			m_isShotFlying = false;
			if (!pellet.isPopped)
			{
				Debug.Log("Pellet missed");
				if (pellet.MissedEvent != null)
				{
					pellet.MissedEvent();
				}
				pellet.Drop();
			}
			// the queue hands the pooled pellet out again with fresh subscriptions
			pellet.MissedEvent = null;
			TryShowTally();
		}

		/// <summary>
		/// Once the bonus mode is over and no pellet is flying any more, it is ended and its
		/// tally shown, once.
		/// </summary>
		private void TryShowTally()
		{
			if (m_isTallyShown || !m_bonusModeLauncher.isBonusModeOver || m_isShotFlying)
			{
				return;
			}

			m_isTallyShown = true;
			if (!m_bonusModeLauncher.isWaveOver)
			{
				m_bonusModeLauncher.EndBonusMode();
			}
			m_bonusModeLauncher.ReportPacAttackEndAnalytics();
			Debug.Log("Bonus round over: " + m_bonusModeLauncher.shotBubbles + " shot, " + m_bonusModeLauncher.ghostHitBubbles + " ghosts hit, "
				+ m_bonusModeLauncher.missedBubbles + " missed, " + m_bonusModeLauncher.bubblesRemaining + " left; tally "
				+ (m_bonusModeLauncher.GetGhostHitBubblesScore + m_bonusModeLauncher.GetBubblesRemainingScore));
			m_bonusModeLauncher.ShowTally();
		}

		private void HandleGhostKilled(PacBonusGhost ghost)
		{
			ghost.KilledEvent -= HandleGhostKilled;
			m_ghosts.Remove(ghost);

			m_bonusModeLauncher.ghostHitBubbles++;
			m_bonusModeLauncher.PlayComboPopSFX(m_combo);

			int points = m_ghostScore << Math.Min(m_combo, 3);
			m_combo++;
			m_bonusModeLauncher.BubbleShooterAsFood.AwardPointsBonusMode(points, ghost.transform.position);
			Debug.Log("Ghost eaten: " + points + " points (combo " + m_combo + ")");
		}
	}
}
