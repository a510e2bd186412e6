using UnityEngine;
using QuameVio.BubbleShooter;

namespace QuameVio.PacPop
{
	/// <summary>
	/// The line chomp super (bubble type 9): where it activates it strikes its column, popping
	/// (through locks) every bubble in that column from the top row down, nearer rows first.
	/// </summary>
	public class PacPopVerticalStrikeBubble : BaseBubble
	{
		[SerializeField]
		private GameObject m_artPrefab;
		[SerializeField]
		private float m_intervalDelay = 0.05f;

		public override void OnSpawn()
		{
			base.OnSpawn();
			SetArt(m_artPrefab, artPlacement);
		}

		public override void Activate()
		{
			for (int r = 0; r < board.rowCount; r++)
			{
				foreach (IBubble bubble in board.GetCells(col, r))
				{
					if (bubble != (IBubble)this && BubbleNeighbors.CanBeHit(bubble))
					{
						bubble.SchedulePopBySuper(Mathf.Abs(row - r) * m_intervalDelay);
					}
				}
			}
			SchedulePop();
			base.Activate();
		}
	}
}
