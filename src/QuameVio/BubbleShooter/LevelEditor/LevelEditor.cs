using UnityEngine;

namespace QuameVio.BubbleShooter.LevelEditor
{
	/// <summary>
	/// The in-game level editor; its paint tools place bubbles on this board.
	/// </summary>
	public class LevelEditor : MonoBehaviour
	{
		[SerializeField]
		private Board m_board;

		public Board board
		{
			get { return m_board; }
		}
	}
}
